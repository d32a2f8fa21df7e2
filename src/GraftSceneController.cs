/*
 * Item crafting. On opening it asks for the craft tabs (300: aNumber tab ids, aString names);
 * TabClick(tab) asks for that tab's items (301: aNumber pairs [type, item id], aString names);
 * ItemClick(index) asks for that item's components (302: a preview reward list) and GraftClick
 * crafts the chosen item (303: the reward list, which is shown).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class GraftSceneController : GameStateListener {
    [SerializeField] private Text m_TxtTabs;
    [SerializeField] private Text m_TxtItems;
    [SerializeField] private Text m_TxtComponents;

    private List<long> m_Items = new List<long>();
    private int m_Type;
    private int m_ItemId;

    void Start() {
        Game.GetInstance().session.GetListGraftTab();
    }

    public void TabClick(int idEvent) {
        Game.GetInstance().session.GetListGraftDetail(idEvent);
    }

    public void ItemClick(int index) {
        m_Type = (int)m_Items[index * 2];
        m_ItemId = (int)m_Items[index * 2 + 1];
        Game.GetInstance().session.GetListGraftComponent(m_ItemId, m_Type);
    }

    public void GraftClick() {
        if (m_ItemId > 0) {
            Game.GetInstance().session.GraftItem(m_ItemId, m_Type);
        }
    }

    public void CloseClick() {
        Destroy(gameObject);
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 300) {
            CommonVector tabs = K2Socket1.parse<CommonVector>(data);
            m_TxtTabs.text = listText(tabs.aNumber, tabs.aString);
        } else if (eventId == 301) {
            CommonVector items = K2Socket1.parse<CommonVector>(data);
            m_Items = items.aNumber;
            m_TxtItems.text = listText(null, items.aString);
        } else if (eventId == 302) {
            List<RewardModel> parts = RewardModel.parseListReward(K2Socket1.parse<CommonVector>(data).aNumber, true);
            string text = string.Empty;
            foreach (RewardModel part in parts) {
                text += part.nameItem + " x" + part.number + "\n";
            }
            m_TxtComponents.text = text;
        } else if (eventId == 303) {
            PopupGift.ShowPopupReward(K2Socket1.parse<CommonVector>(data).aNumber);
        }
    }

    // One line per name, led by its id when ids are given, else by its index.
    private string listText(List<long> ids, List<string> names) {
        string text = string.Empty;
        for (int i = 0; i < names.Count; i++) {
            text += (ids != null ? ids[i] : i) + ". " + names[i] + "\n";
        }
        return text;
    }

    public static void ShowYoursefl() {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/Common/GraftScene")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
    }
}
