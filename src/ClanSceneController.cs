/*
 * Drives the clan home screen. Server events copy data into the shared clan record in UserModel
 * and set updateInfo, and the next Update redraws the labels through FillData. Update also counts
 * down the muster timer and switches the muster buttons back once it reaches zero. The button
 * handlers send clan requests, open ranking and settings popups over a hidden home panel, or leave
 * the scene.
 */
using com.proto;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ClanSceneController : GameStateListener
{
    public Text nameClan;
    public Text idClan;
    public Text numbMember;
    public Text level;
    public Text exp;
    public Text slogan;
    public Image iconClan;
    public Image processExp;
    public GameObject homePanel;
    public GameObject musterShow;
    public GameObject musterHide;
    public MemberClanController listMemberControl;
    static CallFunc.CallBack2 rj;
    /// <summary>
    /// Set by event handlers and by the countdown so that FillData runs once on the next Update,
    /// and several events in one frame cost a single redraw.
    /// </summary>
    public bool updateInfo;
    public Text timeMusterCountDown;
    public GameObject notify;

	void Start () {
	
	}

    void FillData()
    {
        nameClan.text = UserModel.getInstance().clan.nameClan;
        idClan.text = "ID " + UserModel.getInstance().clan.clanId;
        // The member cap comes from the config entry indexed by the clan's level; e.g. 12 members
        // at level 3 shows "12/" followed by dataClanConfig[3].maxMember.
        numbMember.text = UserModel.getInstance().clan.numbMember + "/" + DatabaseModel.getInstance().dataClanConfig[UserModel.getInstance().clan.levelClan].maxMember;
        level.text = UserModel.getInstance().clan.levelClan.ToString();
        // Progress toward the next level uses the next level's expRequire; e.g. 150 exp against
        // 600 required gives a fillAmount of 0.25. Otherwise the localized max-level text and a
        // full bar are shown.
        if (UserModel.getInstance().clan.levelClan < DatabaseModel.getInstance().dataClanConfig.Count)
        {
            exp.text = UserModel.getInstance().clan.expClan + "/" + DatabaseModel.getInstance().dataClanConfig[UserModel.getInstance().clan.levelClan + 1].expRequire;
            processExp.fillAmount = (float)UserModel.getInstance().clan.expClan / (float)DatabaseModel.getInstance().dataClanConfig[UserModel.getInstance().clan.levelClan + 1].expRequire;
            
        }
        else
        {
            string Capdomax = ScriptLocalization.Capdomax;
            exp.text = Capdomax;
            processExp.fillAmount = 1;
        }
        slogan.text = UserModel.getInstance().clan.sloganClan;
        iconClan.sprite = Util.createIconClan(UserModel.getInstance().clan.idFlag);
        // A timer at or below zero means muster is available, so the notify badge and the active
        // button are shown. Otherwise the waiting state is shown; notify is not hidden on this
        // branch.
        if (UserModel.getInstance().clan.timeMuster <= 0)
        {
            Util.show(notify);
            Util.show(musterShow);
            Util.hide(musterHide);
        }
        else
        {
            Util.hide(musterShow);
            Util.show(musterHide);
        }
    }
	void Update () {
        if (updateInfo)
        {
            updateInfo = false;
            FillData();
        }
        // The countdown subtracts the time that Timer.calculatingTimePass reports for the timer's
        // timeNow mark and displays the rest as hh/mm/ss. On reaching zero it clamps the timer to
        // 0 and requests a redraw, so the muster button comes back.
        if (UserModel.getInstance().clan.timeMuster > 0)
        {
            long timeSinceLastCall = Timer.calculatingTimePass(UserModel.getInstance().clan.timeMuster.timeNow);
            if (timeSinceLastCall > 0)
            {
                UserModel.getInstance().clan.timeMuster -= timeSinceLastCall;
                timeMusterCountDown.text = Timer.calculatingTimeDisplay(UserModel.getInstance().clan.timeMuster.time, "hh/mm/ss", "", "", "");
                if (UserModel.getInstance().clan.timeMuster <= 0)
                {
                    updateInfo = true;
                    UserModel.getInstance().clan.timeMuster = 0;
                }
            }
        }
	}

    public void DiemDanhClick()
    {
        // The screen is updated locally right after the request is sent: badge and button hidden,
        // the player's own muster count raised by one, and the member list rebuilt. The new timer
        // arrives later through event 162.
        Game.GetInstance().session.ClanMuster();
        Util.hide(notify);
        Util.hide(musterShow);
        Util.show(musterHide);
        UserModel.getInstance().clan.GetMemberById(UserModel.getInstance().userId).numbMuster++;
        if (listMemberControl)
        {
            listMemberControl.poolMember.setAdapter(UserModel.getInstance().clan.GetListMemberPool(), true);
        }
    }

    public void ChatClick()
    {
        PopupChat.showYourSelf(3, false);
    }

    public void RankClick()
    {
        Object prefab = Util.createPrefab("Prefabs/ClanScene/PopupRankTopClan");
        GameObject popup = Instantiate(prefab) as GameObject;
        popup.transform.parent = Util.CanvasPopupPanel;
        // The popup goes under the popup canvas and the home panel is toggled off, so BackClick
        // first brings the panel back before it leaves the scene.
        ShowHideHome();
    }

    public void SettingClick()
    {
        Object prefab = Util.createPrefab("Prefabs/ClanScene/PopupSettingClan");
        GameObject popup = Instantiate(prefab) as GameObject;
        popup.transform.parent = Util.CanvasPopupPanel;
        ShowHideHome();
    }

    public void CampClick()
    {
        PopupGiftWarClan.ShowYourSefl(0, -1);
    }

    public void ShowHideHome()
    {
        if (homePanel.activeSelf)
        {
            Util.hide(homePanel);
        }
        else
        {
            Util.show(homePanel);
        }
    }
    public void BackClick()
    {
        // Back from the home panel leaves for GameSelectScene; from any other state it only
        // restores the home panel.
        if (homePanel.activeSelf)
        {
            loadScene("GameSelectScene");
        }
        else
        {
            ShowHideHome();
        }
    }

    public void LeaveClanClick()
    {
        string Banmuonroibang = ScriptLocalization.Banmuonroibang;
        // The leave request is sent only after the player confirms; the scene change happens when
        // event 169 arrives.
        Util.ShowConfirm(Banmuonroibang, new CallFunc(delegate
        {
            Game.GetInstance().session.LeaveClan();
        }), null, "Đồng ý", "Hủy");
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // Event 175 carries a ProtoClan, which is copied into the shared clan record. The muster
        // timer comes from myInfo's first value when there is one. Then the member list is
        // requested and a redraw is scheduled.
        if (eventId == 175)
        {
            ProtoClan clanInfo = K2Socket1.parse<ProtoClan>(data);
            UserModel.getInstance().clan.clanId = clanInfo.id;
            UserModel.getInstance().clan.expClan = clanInfo.exp;
            UserModel.getInstance().clan.levelClan = clanInfo.level;
            UserModel.getInstance().clan.nameClan = clanInfo.name;
            UserModel.getInstance().clan.sloganClan = clanInfo.slogan;
            UserModel.getInstance().clan.position = clanInfo.position;
            UserModel.getInstance().clan.idFlag = clanInfo.avatar;
            UserModel.getInstance().clan.numbMember = clanInfo.member;
            UserModel.getInstance().clan.SetDataRule(clanInfo.joinRule);
            if (clanInfo.myInfo.Count > 0)
            {
                UserModel.getInstance().clan.timeMuster = clanInfo.myInfo[0];
            }
            Game.GetInstance().session.GetListMemberClan(UserModel.getInstance().clan.clanId);
            updateInfo = true;
        }
        else if (eventId == 162)
        {
            // Event 162 is a CommonVector whose aNumber holds, in order, the muster timer, medal,
            // clan exp and clan level.
            CommonVector clanMuster = K2Socket1.parse<CommonVector>(data);
            UserModel.getInstance().clan.timeMuster = clanMuster.aNumber[0];
            UserModel.getInstance().clan.medal = clanMuster.aNumber[1];
            UserModel.getInstance().clan.expClan = clanMuster.aNumber[2];
            UserModel.getInstance().clan.levelClan = (int)clanMuster.aNumber[3];
            updateInfo = true;
        }
        else if (eventId == 169)
        {
            // Event 169 clears the clan record and the clan chat cache before returning to
            // GameSelectScene.
            UserModel.getInstance().clan.Reset();
            MiniModel.Instance.clearAllClanChat();
            loadScene("GameSelectScene");
        }
    }
}
