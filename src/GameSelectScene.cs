/*
 * The scene controller for the home screen. It refreshes the player card, notification badges and
 * free-chest timers on every frame from the shared UserModel and MiniModel singletons. Button
 * handlers open popups or send requests through Game.GetInstance().session. ProcessKEvent takes
 * the server replies and routes them: it fills the inventory, prices heroes, fills the chat and
 * gift panels, and loads the room or clan scene. Some flows span two calls, such as playMode then
 * EVENT_ID_TEAM_STATUS, or ClanBtnClick then the clan status and info events.
 */
using System.Collections;
using System.Collections.Generic;
using com.proto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using I2.Loc;
using UnityEngine.SceneManagement;

/// <summary>
/// Receives server events through the ProcessKEvent override from GameStateListener, which it calls
/// first before its own handling.
/// </summary>
public class GameSelectScene : GameStateListener
{
    //  Menu User
    public Image avatar;
    public Image exp;
    public Image rank_Icon;
    public Text nameUser;
    public Text trophy;
    public Text currLvl;
    public Text exp_txt;
    public Text notifyTeam;
    public GameObject[] bottomPanel;

    private GameObject toolTip;
    /// <summary>
    /// Popups kept after their first open so later clicks reshow and re-initialise the same
    /// instance; each stays null until its handler runs once.
    /// </summary>
    private GameObject cacheInbox;
    private GameObject cacheLuckySpin;
    private GameObject cacheFriends;
    private GameObject cacheChat;
    /// <summary>
    /// Badge objects read by index in showNotifyIcon: 0 inbox, 1 free chest or energy, 2 gem chest,
    /// 3 team, 4 friend, 5 ranking reset, so the array needs at least six entries.
    /// </summary>
    public GameObject[] notifyManager;
    public GameObject notifyMenu;
    public GameObject chatWorldPanel;
    public Animator menu;
    public Text notifyFuncRank;
    /// <summary>
    /// Shown and btnRankGlobal hidden when the language is Vietnamese; hidden and the button shown
    /// otherwise.
    /// </summary>
    public GameObject[] lstObjIgnore;
    public GameObject btnRankGlobal;
    [SerializeField] ActiveGift m_ActiveGift;
    [SerializeField] ChatReview m_ChatReview;
    [SerializeField] Text m_TxtLvlVip;
    private GameObject popupItem;
    /// <summary>
    /// Set while a clan status request sent by ClanBtnClick is pending, so only that reply triggers
    /// the toast-and-retry in ProcessKEvent.
    /// </summary>
    private bool waitDataYourClan;
    /// <summary>
    /// Last mode passed to playMode; -1 until a match type is chosen.
    /// </summary>
    private int mode = -1;
    /// <summary>
    /// Seconds left before an open menu closes itself; MenuOnclick resets it to 5 and
    /// AutoShowHideMenu counts it down.
    /// </summary>
    private float timeDelay = 5;

    /// <summary>
    /// Runs initScene, then shows one-time popups that other screens queue in shared models.
    /// </summary>
    void Start()
    {
        initScene();
        // a rank reached since the last time home (queued by RewardModel)
        if (UserModel.getInstance().eventEffect.lstEvent.Contains(UserEventEffect.RANK_UP))
        {
            GameObject rankUp = Instantiate(Util.createPrefab("Prefabs/Common/PopupRankUp")) as GameObject;
            rankUp.transform.SetParent(Util.CanvasPopupPanel);
            rankUp.GetComponent<PopupRankUp>().initData((int)UserModel.getInstance().getRank(), UserModel.getInstance().getRankName());
        }
        // Clearing every queued event here makes each queued effect, including the rank-up popup
        // above, show only on the first home visit after it was queued.
        UserModel.getInstance().eventEffect.lstEvent.Clear();
        // Login notices and the first-recharge offer wait until GUIDE_ALL_DONE is set, so they do
        // not overlap the tutorial.
        if (GuideManager.getInstance().getGuide(GuideManager.GUIDE_ALL_DONE))
        {
            InformText.showYourSelf();
            if (MiniModel.Instance.lstInformImage.Count > 0) {
                // Walks the queued images from last to first, showing each once, then empties the
                // list so they do not show again on the next visit.
                for (int i = MiniModel.Instance.lstInformImage.Count - 1 ; i >= 0; i--) {
                     InformModel im = MiniModel.Instance.lstInformImage[i];
                     InformImage.showYourSelf(im);   
                }
                MiniModel.Instance.lstInformImage.Clear();
            }
            // The flag is cleared only inside the popup's callback, so if that callback never runs
            // the offer appears again on the next Start.
            if (MiniModel.Instance.ShowFirstRechargeWhenLogin && !UserModel.getInstance().submitting) {
                PopupFirstRecharge.showYourself(true, ()  => {
                    MiniModel.Instance.ShowFirstRechargeWhenLogin = false;
                });
                
            }
        }
    }

    /// <summary>
    /// Requests only the data that is missing or stale, and uses the cached copy otherwise. It is
    /// also called again when EVENT_ID_HERO_LIST arrives, so every step must tolerate running
    /// twice.
    /// </summary>
    public void initScene()
    {
        UserModel.getInstance().statusSearching = false;
        // An empty inventory dictionary is the trigger for a full reload; the reply arrives as
        // EVENT_ID_INVENTORY_LIST and is parsed in ProcessKEvent.
        if (UserModel.getInstance().inventory.dicInventory.Count == 0)
        {
            Game.GetInstance().session.inventoryListItem();
        }
        if (UserModel.getInstance().needUpdateFriend)
        {
            Game.GetInstance().session.getAllFriend();
        }
        // The expiry checked here is the one that the EVENT_ID_SHOP_GET_LIST_HERO handler sets
        // with setDataCache after the hero prices are applied.
        if (UserModel.getInstance().ExpiredTimeCache(SessionBase.EVENT_ID_SHOP_GET_LIST_HERO)) {
            Game.GetInstance().session.shopGetList(17);
        }
        // Either asks the server, whose EVENT_ID_INBOX_ACTIVE_GIFT reply fills m_ActiveGift, or
        // fills it at once from the cached model.
        if (MiniModel.Instance.activeGiftModel.needUpdate) {
            Game.GetInstance().session.getActiveGift(true);
        }
        else {
            m_ActiveGift.fillData();
        }
        GuideManager.getInstance().initGuideScene("GameSelectScene");
        // The countdown is reset to ChatReview.TIME_REFRESH_REVIEW before the request, so only one
        // history request goes out until it runs down again; the reply is EVENT_ID_DATA_HOME_CHAT.
        if (MiniModel.Instance.refreshChatReview <= 0) {
            MiniModel.Instance.refreshChatReview = ChatReview.TIME_REFRESH_REVIEW;
            Game.GetInstance().session.HomeChatHistory();
        }
        else {
            m_ChatReview.fillData();
        }
        m_TxtLvlVip.text = UserModel.getInstance().VIP + "";
        if (I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese")
        {
            for (int i = 0; i < lstObjIgnore.Length; i++)
            {
                Util.show(lstObjIgnore[i]);
            }
            Util.hide(btnRankGlobal);
        }
        else
        {
            for (int i = 0; i < lstObjIgnore.Length; i++)
            {
                Util.hide(lstObjIgnore[i]);
            }
            Util.show(btnRankGlobal);
        }
    }

    /// <summary>
    /// Per-frame order: first advance the timers that raise notify flags, then draw the badges from
    /// those flags, then refresh the player card, then run the menu auto-close.
    /// </summary>
    void Update()
    {
        checkOpenChestFree();
        checkEnergyFree();
        showNotifyIcon();
        UpdateInfoUser();
        AutoShowHideMenu();
    }

    /// <summary>
    /// Counts down the gold and gem free-chest timers while countUnderGround is set. When a timer
    /// reaches zero it raises that chest's notify flag.
    /// </summary>
    public void checkOpenChestFree()
    {
        if (MiniModel.Instance.openChestModel.countUnderGround)
        {
            if (MiniModel.Instance.openChestModel.timeFreeRemainGold > 0)
            {
                // Each pass subtracts only the time since the stored timestamp and then resets the
                // stamp to now, so time is never counted twice. For example, with 3 remaining and
                // an elapsed value of 5, the remaining time becomes -2, the flag is raised and it
                // is clamped to 0.
                long dTime = Timer.calculatingTimePass(MiniModel.Instance.openChestModel.timeNowGold);
                if (dTime > 0)
                {
                    MiniModel.Instance.openChestModel.timeFreeRemainGold -= dTime;
                    MiniModel.Instance.openChestModel.timeNowGold = System.DateTime.Now.Ticks;
                    if (MiniModel.Instance.openChestModel.timeFreeRemainGold <= 0)
                    {
                        // The gold timer raises UR_CHEST on expiry. The remaining
                        // time is clamped to 0 so this branch stops running.
                        UserModel.getInstance().mNotify.SetStatusNotify(NotifyModel.UR_CHEST, true);
                        MiniModel.Instance.openChestModel.timeFreeRemainGold = 0;
                    }
                }
            }
            // Works the same way as the gold timer, but with its own timestamp, and raises
            // UR_CHEST_GEM instead.
            if (MiniModel.Instance.openChestModel.timeFreeRemainGem > 0)
            {
                long dTime = Timer.calculatingTimePass(MiniModel.Instance.openChestModel.timeNowGem);
                if (dTime > 0)
                {
                    MiniModel.Instance.openChestModel.timeFreeRemainGem -= dTime;
                    MiniModel.Instance.openChestModel.timeNowGem = System.DateTime.Now.Ticks;
                    if (MiniModel.Instance.openChestModel.timeFreeRemainGem <= 0)
                    {
                        UserModel.getInstance().mNotify.SetStatusNotify(NotifyModel.UR_CHEST_GEM, true);
                        MiniModel.Instance.openChestModel.timeFreeRemainGem = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only while the energy model still has time left does it recompute that time and copy its
    /// status into the FREE_ENERGY flag; at zero or less the flag keeps its last value.
    /// </summary>
    public void checkEnergyFree()
    {
        if (MiniModel.Instance.mNotifyFreeEnergyModel.deltaTime > 0)
        {
            MiniModel.Instance.mNotifyFreeEnergyModel.calculateTime();
            UserModel.getInstance().mNotify.SetStatusNotify(NotifyModel.FREE_ENERGY, MiniModel.Instance.mNotifyFreeEnergyModel.getStatus());
        }
    }

    /// <summary>
    /// Sets each badge's visibility from the notify flags on every frame, so a popup clears a badge
    /// just by resetting the flag.
    /// </summary>
    public void showNotifyIcon()
    {
        if (!UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.POPUP_INBOX))
        {
            Util.hide(notifyManager[0]);
        }
        else
        {
            Util.show(notifyManager[0]);
        }

        // Badge 1 is shared: it shows when either the gold chest flag or the free energy flag is
        // set, and hides only when both are clear.
        if (!UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.UR_CHEST) &&
            !UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.FREE_ENERGY))
        {
            Util.hide(notifyManager[1]);
        }
        else if (UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.UR_CHEST) ||
                 UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.FREE_ENERGY))
        {
            Util.show(notifyManager[1]);
        }

        if (!UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.UR_CHEST_GEM))
        {
            Util.hide(notifyManager[2]);
        }
        else
        {
            Util.show(notifyManager[2]);
        }

        if (!UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.POPUP_TEAM))
        {
            Util.hide(notifyManager[3]);
        }
        else
        {
            Util.show(notifyManager[3]);
        }

        if (!UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.POPUP_FRIEND))
        {
            Util.hide(notifyManager[4]);
        }
        else
        {
            Util.show(notifyManager[4]);
        }
        
        if (!UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.RESET_RANKING))
        {
            Util.hide(notifyManager[5]);
        }
        else
        {
            Util.show(notifyManager[5]);
        }
        
        // The menu button badge sums up the team and friend flags, which sit inside the
        // collapsible menu.
        if (!UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.POPUP_TEAM) &&
            !UserModel.getInstance().mNotify.GetStatusNotify(NotifyModel.POPUP_FRIEND))
        {
            Util.hide(notifyMenu);
        }
        else
        {
            Util.show(notifyMenu);
        }

        // When CheckStatusRank passes, the label shows the localized ScriptLocalization.Dangmo
        // text in green; otherwise it shows the rank notifier's own desc in red.
        if (UserModel.getInstance().mNotify.notifyFuncRank.CheckStatusRank())
        {
            var desc = I2.Loc.ScriptLocalization.Dangmo;
            notifyFuncRank.text = Util.StringColor(desc,"#02DE45");
        }
        else
        {
            notifyFuncRank.text = Util.StringColor(UserModel.getInstance().mNotify.notifyFuncRank.desc, "#FF2323");
        }
    }

    /// <summary>
    /// Copies the player's avatar, name, level, experience, trophies, VIP level and rank onto the
    /// card on every frame. Each part is skipped while its source data is not loaded yet.
    /// </summary>
    private void UpdateInfoUser()
    {
        //Update information

        if (UserModel.getInstance().mAvatar.arrAvatar.Count > 0)
        {
            avatar.sprite = Util.createUserAvatar(UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR));
        }


        if (UserModel.getInstance().userName != null)
        {
            nameUser.text = UserModel.getInstance().userName;
        }

        if (UserModel.getInstance().mLevel != null)
        {
            currLvl.text = "Lv. " + UserModel.getInstance().mLevel.getLevel();
            if (UserModel.getInstance().mLevel.getLevel() < BombConstant.LEVEL_USER_MAX)
            {
                // The bar is the current experience over the requirement for the current level;
                // for example, 150 of 600 gives a fill of 0.25 and the text "150/600". The float
                // cast keeps the ratio fractional.
                exp.fillAmount = UserModel.getInstance().mLevel.getExp() / (float)BombConstant.ExpUserUpLevel(UserModel.getInstance().mLevel.currLevel);
                exp_txt.text = UserModel.getInstance().mLevel.getExp() + "/" + BombConstant.ExpUserUpLevel(UserModel.getInstance().mLevel.currLevel);
            }
            else
            {
                exp.fillAmount = 1;
                var desc= I2.Loc.ScriptLocalization.Capdomax;
                exp_txt.text = desc;
            }
        }


        trophy.text = string.Empty + UserModel.getInstance().getTrophy();
        m_TxtLvlVip.text = string.Empty + UserModel.getInstance().VIP;
        // A rank of zero or less hides the icon rather than drawing a rank sprite for it.
        if (UserModel.getInstance().getRank() > 0)
        {
            Util.show(rank_Icon.gameObject);
            rank_Icon.sprite = Util.createSpriteRank((int)UserModel.getInstance().getRank(), true);
        }
        else
        {
            Util.hide(rank_Icon.gameObject);
        }
    }

    /// <summary>
    /// Each click restarts the five-second auto-close. A toggle starts only when the animator is
    /// disabled, which is the case only when no ShowHideMenu run is in progress.
    /// </summary>
    public void MenuOnclick()
    {
        timeDelay = 5;
        if (!menu.enabled)
        {
            StartCoroutine(ShowHideMenu());
        }
    }

    /// <summary>
    /// The menu's z rotation tells the state: 0 means closed, so this opens it; any other value
    /// closes it. The two bottom panels swap their x scale between 0 and 1 in the opposite
    /// direction.
    /// </summary>
    IEnumerator ShowHideMenu()
    {
        menu.enabled = true;
        // Opening takes 0.1 + 0.1 + 0.4 = 0.6 seconds before the animator is disabled again;
        // closing takes 0.1 + 0.4 = 0.5 seconds.
        if (menu.transform.localRotation.eulerAngles.z == 0)
        {
            menu.Play("menu_open");
            yield return new WaitForSeconds(0.1f);
            Go.to(bottomPanel[0].GetComponent<RectTransform>(), 0.2f, new GoTweenConfig().scale(new Vector3(0, 1, 1), false).setEaseType(GoEaseType.Linear));
            yield return new WaitForSeconds(0.1f);
            Go.to(bottomPanel[1].GetComponent<RectTransform>(), 0.2f, new GoTweenConfig().scale(Vector3.one, false).setEaseType(GoEaseType.Linear));
        }
        else
        {
            menu.Play("menu_close");
            yield return new WaitForSeconds(0.1f);
            Go.to(bottomPanel[0].GetComponent<RectTransform>(), 0.2f, new GoTweenConfig().scale(Vector3.one, false).setEaseType(GoEaseType.Linear));
            Go.to(bottomPanel[1].GetComponent<RectTransform>(), 0.2f, new GoTweenConfig().scale(new Vector3(0, 1, 1), false).setEaseType(GoEaseType.Linear));
        }
        // Disabling the animator after the clip is what lets MenuOnclick accept the next click.
        yield return new WaitForSeconds(0.4f);
        menu.enabled = false;
    }

    /// <summary>
    /// While the menu is open, this counts timeDelay down by the frame time and closes the menu
    /// once it reaches zero. After that timeDelay stays at zero or below, so nothing more happens
    /// until MenuOnclick sets it back to 5.
    /// </summary>
    private void AutoShowHideMenu()
    {
        if (menu.transform.localRotation.eulerAngles.z != 0 && timeDelay > 0)
        {
            timeDelay -= Time.deltaTime;
            if (timeDelay <= 0)
            {
                StartCoroutine(ShowHideMenu());
            }
        }
    }

    /// <summary>
    /// Builds the friends popup on first use, then reshows the cached one. Init runs both times so
    /// the list is refreshed.
    /// </summary>
    public void Friend()
    {
        if (cacheFriends == null)
        {
            Object popupfriends = Util.createPrefab("Prefabs/Common/FriendsPopup");
            GameObject friendspopup = Instantiate(popupfriends) as GameObject;
            friendspopup.transform.SetParent(Util.CanvasPopupPanel);
            cacheFriends = friendspopup;
            cacheFriends.GetComponent<FriendController>().Init();
        }
        else
        {
            Util.show(cacheFriends);
            cacheFriends.GetComponent<FriendController>().Init();
        }
    }

    public void Inbox()
    {
        if (cacheInbox == null)
        {
            Object Popupmail = Util.createPrefab("Prefabs/Common/MailPopup");
            GameObject mailpopup = Instantiate(Popupmail) as GameObject;
            mailpopup.transform.SetParent(Util.CanvasPopupPanel);
            mailpopup.GetComponent<MailController>().InitInbox();
            cacheInbox = mailpopup;
        }
        else
        {
            Util.show(cacheInbox);
            cacheInbox.GetComponent<MailController>().InitInbox();
        }
    }

    public void Chat()
    {
        if (cacheChat == null)
        {
            cacheChat = PopupChat.showYourSelf(0, false);
        }
        else
        {
            Util.show(cacheChat);
            cacheChat.GetComponent<PopupChat>().fillData(0, false);
        }
    }

    /// <summary>
    /// Opens a new HistoryPlayer popup on every click with InitPopup(1); nothing keeps a cache of
    /// it.
    /// </summary>
    public void showSetting()
    {
        Object History = Util.createPrefab("Prefabs/HomeScene/HistoryPlayer");
        GameObject popupHis = Instantiate(History) as GameObject;
        popupHis.transform.SetParent(Util.CanvasPopupPanel);
        popupHis.GetComponent<HistoryPlayer>().InitPopup(1);
    }

    /// <summary>
    /// Shares the HistoryPlayer prefab; the page passed to InitPopup depends on the current
    /// language, 0 for Vietnamese and 1 otherwise.
    /// </summary>
    public void showinfoPlayer()
    {
        Object History = Util.createPrefab("Prefabs/HomeScene/HistoryPlayer");
        GameObject popupHis = Instantiate(History) as GameObject;
        popupHis.transform.SetParent(Util.CanvasPopupPanel);
        if (I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese") {
            popupHis.GetComponent<HistoryPlayer>().InitPopup(0);
        }
        else
        {
            popupHis.GetComponent<HistoryPlayer>().InitPopup(1);
        }
        
    }

    public void showEquip()
    {
        PopupEquipController.showYourSelf(0);
    }

    public void showInventory()
    {
        Object popupInventory = Util.createPrefab("Prefabs/Common/PopupInventory");
        GameObject popup = Instantiate(popupInventory) as GameObject;
        popup.transform.SetParent(Util.CanvasPopupPanel);
    }

    public void showShopMaterial()
    {
        UpgradeBoomController.showYourSelf(0, null, null);
    }

    public void showChest()
    {
        PopupLuckyBox.showYourSelf();
    }
    public void showChangeAvatar()
    {
        Object obj = Util.createPrefab("Prefabs/HomeScene/HistoryPlayer");
        GameObject popup = Instantiate(obj) as GameObject;
        popup.transform.SetParent(Util.CanvasPopupPanel);
        popup.GetComponent<HistoryPlayer>().InitPopup(2);
    }

    public void showRankTop()
    {
        RankTopScript.showYourSelf();
    }

    /// <summary>
    /// Does nothing while a PanelSearching exists, so a second request cannot start during a
    /// search. Otherwise it stores the mode and sends teamCreate; the next step happens in the
    /// EVENT_ID_TEAM_STATUS handler.
    /// </summary>
    public void playMode(int mode)
    {
        PanelSearching panel = FindObjectOfType<PanelSearching>();
        if (panel == null)
        {
            this.mode = mode;
            UserModel.getInstance().roomModel.currTypePlay = mode;
            Game.GetInstance().session.teamCreate(UserModel.getInstance().roomModel.currTypePlay);
        }
    }

    public void logout()
    {
        Game.GetInstance().session.logout();
    }
    

    /// <summary>
    /// Creates the tooltip only when none exists, pinned to the experience bar. Unity makes a
    /// destroyed object compare equal to null, so closing the tooltip allows a new one.
    /// </summary>
    public void ExpClick()
    {
        if (toolTip == null)
        {
            Object tooltipObj = Util.createPrefab("Prefabs/ToolTip/ToolTopBar");
            toolTip = Instantiate(tooltipObj) as GameObject;
            toolTip.transform.SetParent(Util.CanvasPopupPanel);
            toolTip.GetComponent<ToolTipTopBar>().initToolTip(exp.gameObject);
        }
    }

    public void MissionClick()
    {
        Object popupMission = Util.createPrefab("Prefabs/MissionScene/PopupMission");
        GameObject popup = Instantiate(popupMission) as GameObject;
        popup.transform.SetParent(Util.CanvasPopupPanel);
    }

    public void SpinClick()
    {
        if (cacheLuckySpin == null)
        {
            Object popupluckyspin = Util.createPrefab("Prefabs/Common/PopupLuckySpin");
            GameObject luckyspin = Instantiate(popupluckyspin) as GameObject;
            luckyspin.transform.SetParent(Util.CanvasPopupPanel);
            cacheLuckySpin = luckyspin;
            cacheLuckySpin.GetComponent<PopupLuckySpin>().fillData();
        }
        else
        {
            Util.show(cacheLuckySpin);
            cacheLuckySpin.GetComponent<PopupLuckySpin>().fillData();
        }
    }

    public void slotMachine()
    {
        SlotMachineScript.showYourSelf();

    }

    public void GraftClick()
    {
        GraftSceneController.ShowYoursefl();
    }

    public void shopClick()
    {
        PopupShopController.showYourSelf();
    }

    public void rollUpClick()
    {
        GameObject obj = Instantiate(Util.createPrefab("Prefabs/Reward/PopupSigninForRewards")) as GameObject;
        obj.transform.SetParent(Util.CanvasPopupPanel);
        obj.GetComponent<PopupSigninForRewards>().fillData();
    }

    public void ActionBtnClick()
    {
        loadScene("ActionScene");
    }

    /// <summary>
    /// With no clan (id zero or below) it opens the create-clan popup. Otherwise it requests the
    /// clan status and waits for EVENT_ID_STATUS_YOUR_CLAN or EVENT_ID_CLAN_GET_INFO.
    /// </summary>
    public void ClanBtnClick()
    {
        if (UserModel.getInstance().clan.clanId <= 0)
        {
            Object promp = Util.createPrefab("Prefabs/ClanScene/PopupClanCreate");
            GameObject prompObj = Instantiate(promp) as GameObject;
            prompObj.transform.parent = Util.CanvasPopupPanel;
        }
        else
        {
            Game.GetInstance().session.GetStatusYourClan();
            waitDataYourClan = true;
        }
    }

    public void vipClick()
    {
        StoreAndBenefit.showYourSelf(StoreAndBenefit.PANEL_BENEFIT);
    }

    public void eventClick()
    {
        PopupEvent.showYourSelf(-1);
    }
    public void trophyClick()
    {
        PopupRankDetail.showYourSelf();
    }

    /// <summary>
    /// Handles each server event id in a single branch below. The hero-list check is a separate if
    /// placed before that chain.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == SessionBase.EVENT_ID_HERO_LIST)
        {
            initScene();
        }

        // The server's team type is the one that counts: SOLO goes straight to matchmaking, TEAM
        // and TRAIN open the team room, and BOSS opens the boss room. Any other type sets the room
        // data but changes no scene.
        if (eventId == SessionBase.EVENT_ID_TEAM_STATUS)
        {
            ProtoTeamStatus team = K2Socket.parse<ProtoTeamStatus>(data);
            UserModel.getInstance().roomModel.currTypePlay = team.type;
            UserModel.getInstance().roomModel.hostId = team.hostId;
            if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.SOLO)
            {
                Game.GetInstance().session.matchSearch();
            }
            else if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM || UserModel.getInstance().roomModel.currTypePlay == RoomModel.TRAIN)
            {
                loadScene("RoomTeamScene");
            }
            else if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.BOSS)
            {
                loadScene("RoomBossScene");
            }
        }
        else if (eventId == SessionBase.EVENT_ID_INVENTORY_LIST)
        {
            // Each storage section is a flat number list made of fixed-size groups. The loop body
            // takes a group's leading values with i++ and leaves i on the group's last value, and
            // the for's own i++ then moves to the next group.
            ProtoStorage storage = K2Socket.parse<ProtoStorage>(data);
            Debug.Log("------  storage.item.aNumber.Count" + storage.item.aNumber.Count);
            // Hero groups are [idItem, exp, level]; for example, [5, 120, 3, 7, 0, 1] gives hero 5
            // at level 3 with 120 exp and hero 7 at level 1 with 0 exp. Ids missing from the
            // catalog are logged and skipped.
            for (int i = 0; i < storage.hero.aNumber.Count; i++)
            {
                int idItem = (int)storage.hero.aNumber[i++];
                long exp = storage.hero.aNumber[i++];
                int currLevel = (int)storage.hero.aNumber[i];
                if (DatabaseModel.getInstance().dataHero.ContainsKey(idItem))
                {
                    HeroModel model = (HeroModel)DatabaseModel.getInstance().dataHero[idItem].ShallowCopy();
                    model.idItem = idItem;
                    model.exp = exp;
                    model.level = currLevel;
                    model.imgId = idItem;
                    UserModel.getInstance().inventory.addInventer(model);
                }
                else
                {
                    Debug.Log("ko co hero " + idItem);
                }
            }

            // Bomb groups are [idItem, id, level]: the catalog is looked up by the second value,
            // while the first becomes the inventory item id.
            for (int i = 0; i < storage.bomb.aNumber.Count; i++)
            {
                int idItem = (int)storage.bomb.aNumber[i++];
                int id = (int)storage.bomb.aNumber[i++];
                int level = (int)storage.bomb.aNumber[i];

                if (DatabaseModel.getInstance().dictBomb.ContainsKey(id))
                {
                    BombModel model = (BombModel)DatabaseModel.getInstance().dictBomb[id].ShallowCopy();
                    model.idItem = idItem;
                    model.imgId = id;
                    model.level = level;
                    UserModel.getInstance().inventory.addInventer(model);
                }
                else
                {
                    Debug.Log("ko co bomb " + id);
                }
            }

            // Avatar groups are [idItem, level, count]. A group whose level and count are both 0
            // is skipped; any other group adds both a fragment entry carrying the count and the
            // avatar itself.
            for (int i = 0; i < storage.avatar.aNumber.Count; i++)
            {
                int idItem = (int)storage.avatar.aNumber[i++];
                int level = (int)storage.avatar.aNumber[i++];

                int num = (int)storage.avatar.aNumber[i];
                if (level == 0 && num == 0)
                {
                    continue;
                }
                if (DatabaseModel.getInstance().dataSetAvatar.ContainsKey(idItem))
                {
                    AvatarModel model = (AvatarModel)DatabaseModel.getInstance().dataSetAvatar[idItem].ShallowCopy();
                    model.level = level;

                    AvatarFragmentModel frag = new AvatarFragmentModel(model);
                    frag.number = num;
                    UserModel.getInstance().inventory.addInventer(frag);
                    UserModel.getInstance().inventory.addInventer(model);
                }
                else
                {
                    Debug.Log("ko co avatar " + idItem);
                }

            }

            // Pet groups have six values: [idItem, exp, level, star, fragment count, petLv]. The
            // same rule as avatars applies: skip when level and count are both 0, otherwise add
            // the fragment and the pet.
            for (int i = 0; i < storage.pet.aNumber.Count; i++)
            {
                int idItem = (int)storage.pet.aNumber[i++];
                long exp = storage.pet.aNumber[i++];
                int level = (int)storage.pet.aNumber[i++];
                int star = (int)storage.pet.aNumber[i++];
                int num = (int)storage.pet.aNumber[i++];

                int petLv = (int)storage.pet.aNumber[i];

                if (level == 0 && num == 0)
                {
                    continue;
                }
                if (DatabaseModel.getInstance().dataPet.ContainsKey(idItem))
                {
                    PetModel model = (PetModel)DatabaseModel.getInstance().dataPet[idItem].ShallowCopy();
                    model.exp = exp;
                    model.level = level;
                    model.star = star;
                    model.petLv = petLv;
                    PetFragmentModel frag = new PetFragmentModel(model);
                    frag.number = num;
                    Debug.Log("Petname==" + model.itemName + "===PetLvl===" + model.petLv);
                    UserModel.getInstance().inventory.addInventer(frag);
                    UserModel.getInstance().inventory.addInventer(model);
                }
                else
                {
                    Debug.Log("ko co pet " + idItem);
                }

            }

            // Consumable, material and pet-food groups are [idItem, count] pairs, and each uses
            // the same id for the item id and the image.
            for (int i = 0; i < storage.item.aNumber.Count; i++)
            {
                int idItem = (int)storage.item.aNumber[i++];
                int num = (int)storage.item.aNumber[i];

                if (DatabaseModel.getInstance().dataItemConsume.ContainsKey(idItem))
                {
                    ItemConsumeModel model = (ItemConsumeModel)DatabaseModel.getInstance().dataItemConsume[idItem].ShallowCopy();
                    model.idItem = idItem;
                    model.imgId = idItem;
                    model.number = num;
                    UserModel.getInstance().inventory.addInventer(model);
                }
                else
                {
                    Debug.Log("ko co item " + idItem);
                }
            }

            for (int i = 0; i < storage.material.aNumber.Count; i++)
            {
                int idItem = (int)storage.material.aNumber[i++];
                int num = (int)storage.material.aNumber[i];

                if (DatabaseModel.getInstance().dictMaterial.ContainsKey(idItem))
                {
                    MaterialModel model = (MaterialModel)DatabaseModel.getInstance().dictMaterial[idItem].ShallowCopy();
                    model.idItem = idItem;
                    model.imgId = idItem;
                    model.number = num;
                    UserModel.getInstance().inventory.addInventer(model);
                }
                else
                {
                    Debug.Log("ko co tinh thach " + idItem);
                }
            }

            for (int i = 0; i < storage.petFood.aNumber.Count; i++)
            {
                int idItem = (int)storage.petFood.aNumber[i++];
                int num = (int)storage.petFood.aNumber[i];

                if (DatabaseModel.getInstance().dataPetFood.ContainsKey(idItem))
                {
                    PetFoodModel model = (PetFoodModel)DatabaseModel.getInstance().dataPetFood[idItem].ShallowCopy();
                    model.idItem = idItem;
                    model.imgId = idItem;
                    model.number = num;
                    UserModel.getInstance().inventory.addInventer(model);
                }
                else
                {
                    Debug.Log("ko co petfood " + idItem);
                }
            }
            // Accessory groups are [idItem, id, value]: the catalog key is the second value, and
            // the third is stored as Level.
            for (int i = 0; i < storage.accessories.aNumber.Count; i++)
            {
                int idItem = (int)storage.accessories.aNumber[i++];
                int id = (int)storage.accessories.aNumber[i++];
                int num = (int)storage.accessories.aNumber[i];
                if (DatabaseModel.getInstance().dataItemGadget.ContainsKey(id))
                {
                    ItemGadgetModel item = (ItemGadgetModel)DatabaseModel.getInstance().dataItemGadget[id].ShallowCopy();
                    item.idItem = idItem;
                    item.Level = num;
                    UserModel.getInstance().inventory.addInventer(item);
                }
                else
                {
                    Debug.Log("ko co phu kien " + id);
                }
            }
            // Stone groups are [id, count]; unlike the other sections, an id missing from the
            // catalog is skipped without a log line.
            for (int i = 0; i < storage.stoneUfo.aNumber.Count; i++)
            {
                int id = (int)storage.stoneUfo.aNumber[i++];
                int num = (int)storage.stoneUfo.aNumber[i];
                if (DatabaseModel.getInstance().dictStone.ContainsKey(id))
                {
                    StoneModel fragment = DatabaseModel.getInstance().dictStone[id].ShallowCopy();
                    fragment.idItem = id;
                    fragment.imgId = id;
                    fragment.number = num;
                    UserModel.getInstance().inventory.addInventer(fragment);
                }
            }
        }
        else if (eventId == SessionBase.EVENT_ID_ANOTHER_USER_LOGIN)
        {
            // The first number is a user id. When it matches this player, any open search panel is
            // closed so that this session stops searching.
            CommonVector vector = K2Socket.parse<CommonVector>(data);
            if (UserModel.getInstance().userId == (int)vector.aNumber[0])
            {
                GameObject goCreateTeam = GameObject.Find("PanelSearch(Clone)");
                if (goCreateTeam != null)
                {
                    goCreateTeam.GetComponent<PanelSearching>().close();
                }
            }
        }
        else if (eventId == SessionBase.EVENT_ID_TRACKING_LOG)
        {
            // Battle history: an empty list shows a two-second toast, and a non-empty one opens a
            // new PopupLogs with the entries.
            List<ProtoEndgame> lstLog = K2Socket.parse<List<ProtoEndgame>>(data);

            if ( lstLog.Count <= 0)
            {
                Util.ShowToast("You have no any History of Battle!" , 2);
            }
            else {
                GameObject popup = Instantiate(Util.createPrefab("Prefabs/Common/PopupLogs")) as GameObject;
                popup.transform.SetParent(Util.CanvasPopupPanel);
                popup.GetComponent<PopupLogs>().init(lstLog);
            }

        }
        else if (eventId == SessionBase.EVENT_ID_SHOP_GET_LIST_HERO) 
        {
            // Replies for any other shop type are ignored here. Hero entries only update the price
            // and price type on the local hero catalog.
            ProtoShopList proto = K2Socket.parse<ProtoShopList>(data);
            if (proto.shopType != RewardModel.SHOP_TYPE_HERO) {
                return;
            }
            for (int i = 0; i < proto.aShop.Count; i++) 
            {
                ShopModel model = RewardModel.parseModelFromProtoShop(proto.aShop[i] , proto.shopType);
                // Only heroes present in the local catalog are updated. A shop entry for a
                // hero absent from the local catalog is skipped.
                if (DatabaseModel.getInstance().dataHero.ContainsKey(model.itemModel.idItem))
                {
                    DatabaseModel.getInstance().dataHero[model.itemModel.idItem].price = proto.aShop[i].price;
                    DatabaseModel.getInstance().dataHero[model.itemModel.idItem].priceType = proto.aShop[i].priceType;
                }
            }
            // Records the cache for this event id with 10800, which the ExpiredTimeCache check in
            // initScene reads before asking for the list again.
            UserModel.getInstance().setDataCache(SessionBase.EVENT_ID_SHOP_GET_LIST_HERO, 10800);
        }
        else if (eventId == SessionBase.EVENT_ID_INBOX_ACTIVE_GIFT) {
            CommonVector vector = K2Socket.parse<CommonVector>(data);

            long activeGiftId = vector.aNumber[0];
            MiniModel.Instance.activeGiftModel.initData(activeGiftId);

            m_ActiveGift.fillData();
        }
        else if (eventId == SessionBase.EVENT_ID_ACTIVE_ACCEPT_GIFT) {
            CommonVector vector = K2Socket.parse<CommonVector>(data);
            if (vector.aNumber.Count > 0) {
                PopupGift.ShowPopupReward(vector.aNumber);
            }
        }
        else if (eventId == SessionBase.EVENT_ID_DATA_HOME_CHAT) {
            // Both review lists are rebuilt from scratch on every reply. The reverse loop stores
            // the messages in the opposite order to the one the server sends.
            ProtoListChat proto = K2Socket.parse<ProtoListChat>(data);
            MiniModel.Instance.lstChatWorldReview.Clear();
            MiniModel.Instance.lstChatClanReview.Clear();
            for (int i = proto.aChat.Count - 1 ; i >= 0 ; i--) {
                ProtoChat dta = proto.aChat[i];
                ChatModel model = new ChatModel();
                model.userId = dta.userId;
                // A missing avatar string becomes "0" so that int.Parse gets a number instead of
                // an empty value.
                string ab = string.IsNullOrEmpty(dta.avatar) ? "0" : dta.avatar;
                model.avatarId = int.Parse(ab);
                model.name = dta.name;
                model.message = dta.message;
                model.channel = dta.channel;
                model.vip = dta.vip;
                model.timeCreated = dta.time;
                // Channel 0 goes to the world review and channel 1 to the clan review; messages on
                // any other channel are dropped.
                if (model.channel == 0) {
                    MiniModel.Instance.lstChatWorldReview.Add(model);
                }
                else if ( model.channel == 1) {
                    MiniModel.Instance.lstChatClanReview.Add(model);
                }
            }
            m_ChatReview.fillData();

        }

        #region CLAN-HANDLE

        else if (eventId == SessionBase.EVENT_ID_CLAN_GET_INFO)
        {
            // The clan info reply ends the wait, switches to ClanScene and passes the same event
            // id and payload back to the net controller's package queue.
            waitDataYourClan = false;
            loadScene("ClanScene");
            Game.GetInstance().mNetController.addPackage(eventId, data);
        }
        else if (eventId == SessionBase.EVENT_ID_STATUS_YOUR_CLAN)
        {
            // Acts only when this status reply answers ClanBtnClick. It shows the localized
            // ScriptLocalization.Bandabikichkhoibang toast, clears the wait, and runs ClanBtnClick
            // again, which opens the create popup if the clan id is now zero or less and otherwise
            // sends a new status request.
            if (waitDataYourClan)
            {
                var desc = I2.Loc.ScriptLocalization.Bandabikichkhoibang;
                Util.ShowToast(desc, 1.5f);
                waitDataYourClan = false;
                ClanBtnClick();
            }
        }

        #endregion
    }
}
