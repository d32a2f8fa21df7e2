/*
 * The clan war rewards (the camp). It asks for the clan's rewards (181): one vector per reward,
 * aNumber [bonus id, type, number left, total, reward list...], aString [description, then
 * "name|score|camps" per member who got it]. Opened from the camp (type 0) it lists them all; opened
 * for a member with a type it lists that type only, and a row's give button sends that reward to
 * the member (182, then the list is asked for again).
 */
using System.Collections.Generic;
using UnityEngine;
using com.proto;

public class PopupGiftWarClan : GameStateListener {
    public const int DUCHAU = 1;
    public const int THIEN_TAI = 2;

    public VerticalPoolGroup layoutReward;
    public GameObject content;

    private int m_Type;
    private long m_UserId;
    private Dictionary<RewardWarClanModel, int> m_BonusIds = new Dictionary<RewardWarClanModel, int>();

    void Start() {
        layoutReward.howToUseCellData(delegate(GameObject go, object data) {
            RewardWarClanModel model = (RewardWarClanModel)data;
            ItemRewardWarClan item = go.GetComponent<ItemRewardWarClan>();
            item.Init(model);
            item.giveCB = new CallFunc(delegate {
                if (m_UserId > 0) {
                    Game.GetInstance().session.SendBonusClan(m_UserId, m_BonusIds[model]);
                }
            });
        });
        Game.GetInstance().session.GetListBonusClan();
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true));
    }

    public void CloseClick() {
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 181) {
            List<object> list = new List<object>();
            m_BonusIds.Clear();
            foreach (CommonVector vector in K2Socket1.parse<ListCommonVector>(data).aVector) {
                RewardWarClanModel model = new RewardWarClanModel();
                model.type = (int)vector.aNumber[1];
                model.numberAvailable = (int)vector.aNumber[2];
                model.totalNumber = (int)vector.aNumber[3];
                model.lstReward = RewardModel.parseListReward(vector.aNumber.GetRange(4, vector.aNumber.Count - 4), true);
                model.descr = vector.aString[0];
                for (int i = 1; i < vector.aString.Count; i++) {
                    string[] member = vector.aString[i].Split('|');
                    StatisticalClanWarModel m = new StatisticalClanWarModel();
                    m.stt = i + "";
                    m.nameMember = member[0];
                    m.score = long.Parse(member[1]);
                    m.numbCamp = int.Parse(member[2]);
                    model.dsMember.Add(m);
                }
                if (m_Type == 0 || model.type == m_Type) {
                    m_BonusIds[model] = (int)vector.aNumber[0];
                    list.Add(model);
                }
            }
            layoutReward.setAdapter(list, true);
        } else if (eventId == 182) {
            Game.GetInstance().session.GetListBonusClan();
        }
    }

    public static void ShowYourSefl(int type, long userId) {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/ClanScene/PopupGiftWarClan")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        PopupGiftWarClan popup = go.GetComponent<PopupGiftWarClan>();
        popup.m_Type = type;
        popup.m_UserId = userId;
    }
}
