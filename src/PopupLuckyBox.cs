/*
 * The lucky chests. On opening it asks for the chest status (113, aNumber [gold chest price, gem
 * chest price]); onOpen(type) opens one chest of that type (114, answered with the reward list,
 * which is shown).
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupLuckyBox : GameStateListener {
    [SerializeField] private Text m_TxtGoldPrice;
    [SerializeField] private Text m_TxtGemPrice;
    [SerializeField] private GameObject m_GoContent;

    void Start() {
        m_GoContent.transform.localScale = Vector3.zero;
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true));
        Game.GetInstance().session.GetCheststt();
    }

    public void onOpen(int type) {
        Game.GetInstance().session.OpenChest(type, 1);
    }

    public void onClose() {
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 113) {
            CommonVector status = K2Socket1.parse<CommonVector>(data);
            m_TxtGoldPrice.text = status.aNumber[0] + "";
            m_TxtGemPrice.text = status.aNumber[1] + "";
        } else if (eventId == 114) {
            PopupGift.ShowPopupReward(K2Socket1.parse<CommonVector>(data).aNumber, false, true);
        }
    }

    public static void showYourSelf() {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/Common/PopupLuckyBox")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
    }
}
