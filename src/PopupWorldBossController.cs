/*
 * The world boss activity (reply 214): open or closed, attacks left, and the damage ranking. In
 * info.aVector each vector is one ranked player, aNumber [rank, level, total damage, avatar slots...]
 * and aString [name]. JoinClick enters the fight when it is open; GiftClick shows the rank rewards
 * (GiftWorldBossController).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupWorldBossController : GameStateListener {
    public VerticalPoolGroup rankLayout;
    public GiftWorldBossController giftPanel;
    public Text timesWar;
    public GameObject content;

    private bool opened;

    public void FillData(com.proto.ProtoGameStatus data) {
        opened = data.status == 1;
        timesWar.text = I2.Loc.ScriptLocalization.Soluotdanhcon + data.numberAtk;
        rankLayout.howToUseCellData(delegate(GameObject go, object model) {
            go.GetComponent<ItemRankWorldBossController>().Init((RankAtkWorldBossModel)model);
        });
        List<object> listRank = new List<object>();
        foreach (com.proto.CommonVector vector in data.info.aVector) {
            RankAtkWorldBossModel model = new RankAtkWorldBossModel();
            model.rank = (int)vector.aNumber[0];
            model.level = (int)vector.aNumber[1];
            model.totalAtk = vector.aNumber[2];
            for (int i = 3; i < vector.aNumber.Count; i++) {
                model.mAvatar.arrAvatar.Add((int)vector.aNumber[i]);
            }
            model.name = vector.aString.Count > 0 ? vector.aString[0] : string.Empty;
            listRank.Add(model);
        }
        rankLayout.setAdapter(listRank);
        Util.hide(giftPanel.gameObject);
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true));
    }

    public void JoinClick() {
        if (opened) {
            Game.GetInstance().session.JoinWorldBoss();
        } else {
            Util.ShowToast(I2.Loc.ScriptLocalization.Chuathamgia, 2f);
        }
    }

    public void GiftClick() {
        Util.show(giftPanel.gameObject);
        giftPanel.Init();
    }

    public void CloseOnClick() {
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }
}
