/*
 * Popup listing world boss reward tiers by rank. Init binds each pooled row to an
 * ItemGiftBossController, then either requests the tiers from the session or reuses the cached
 * list, and slides the content in. The reply arrives as event 216 and is turned into GiftBossModel
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftWorldBossController : GameStateListener
{
    public VerticalPoolGroup layoutVertical;
    public GameObject content;

    private List<object> listPool = new List<object>();

    public void Init()
    {
        layoutVertical.howToUseCellData(delegate (GameObject go, object data)
        {
            ItemGiftBossController itemGift = go.GetComponent<ItemGiftBossController>();
            GiftBossModel model = (GiftBossModel)data;
            itemGift.InitItem(model);
        });
        // The list is only requested while the cache is empty; CloseClick hides the popup rather
        // than destroying it, so later Init calls reuse the cached tiers.
        if (listPool.Count == 0)
        {
            Game.GetInstance().session.GiftWorldBoss();
        }
        else
        {
            layoutVertical.setAdapter(listPool);
        }
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true));
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CloseClick()
    {
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(delegate()
        {
            Util.hide(gameObject);
        })));
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == 216)
        {
            com.proto.ListCommonVector rs = K2Socket1.parse<com.proto.ListCommonVector>(data);
            listPool.Clear();
            for (int i = 0; i < rs.aVector.Count; i++)
            {
                GiftBossModel model = new GiftBossModel();
                // Ranks are assigned by position in the reply, starting at 1.
                model.id = i + 1;
                model.lstReward = rs.aVector[i].aNumber;

                listPool.Add(model);
            }
            layoutVertical.setAdapter(listPool);
        }
    }
}

/// <summary>
/// One reward tier: id is the 1-based rank and lstReward holds the raw reward numbers passed to
/// RewardModel.parseListReward.
/// </summary>
public class GiftBossModel
{
    public int id;
    public List<long> lstReward = new List<long>();
}
