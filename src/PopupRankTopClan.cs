/*
 * The clan ranking popup of the clan scene (ClanSceneController.RankClick): the top clans (168) in
 * ItemRankTopClan rows and the player's own clan's place. Closing shows the clan home again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupRankTopClan : GameStateListener {
    public VerticalPoolGroup poolRankClan;
    public Text myRank;
    public GameObject content;

    /// <summary>
    /// The cell filler is registered before GetClanTop goes out, so the pool can build rows as soon
    /// as the CLAN_TOP reply reaches ProcessKEvent.
    /// </summary>
    void Start() {
        poolRankClan.howToUseCellData(delegate(GameObject go, object data) {
            RankStruct rk = (RankStruct)data;
            go.GetComponent<ItemRankTopClan>().fillData(rk.columnId, rk.stt, (ProtoClan)rk.data);
        });
        Game.GetInstance().session.GetClanTop(0);
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true, null, 0.5f));
    }

    public void CloseClick() {
        Destroy(gameObject);
        // The popup is destroyed before the clan scene's home view is shown again.
        FindObjectOfType<ClanSceneController>().ShowHideHome();
    }

    /// <summary>
    /// Only CLAN_TOP is handled after the base listener runs. Clans are numbered from 1 in server
    /// order, so the third clan gets place 3. A myClanRank of 0 or less shows "-".
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == K2MessageCodeDefine.CLAN_TOP) {
            ProtoListClan res = K2Socket1.parse<ProtoListClan>(data);
            List<object> list = new List<object>();
            for (int i = 0; i < res.aClan.Count; i++) {
                list.Add(new RankStruct(i + 1, RankTopScript.CLAN_LEVEL, res.aClan[i]));
            }
            myRank.text = res.myClanRank > 0 ? res.myClanRank + "" : "-";
            poolRankClan.setAdapter(list, true);
        }
    }
}
