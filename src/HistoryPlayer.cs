/*
 * Drives a tabbed player popup with info, settings, avatar, library and hotkey panels. InitPopup
 * wires the tab buttons and the avatar grid, then TabOnClick shows one panel and either fills it
 * from UserModel or sends a session request. Replies arrive in ProcessKEvent, which updates
 * UserModel and redraws the matching panel. Settings handlers write to UserModel.mSetting, save,
 * call updateUI to redraw the toggles, and, when a GameScene is found on the object named
 * "Script", apply the change there too. Avatar purchases go through ItemClick confirm dialogs and
 * finish when the server reply reaches ProcessKEvent.
 */
using com.proto;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HistoryPlayer : GameStateListener
{
    /// <summary>
    /// Tab ids. Each one must equal a TabButton.id under tabGroup and also the index of its panel
    /// in lstPanel, because TabOnClick matches both against the same number.
    /// </summary>
    public const int TAB_INFO = 0;
    public const int TAB_SETTING = 1;
    public const int TAB_SETAVATAR = 2;
    public const int TAB_LIBRARY = 3;
    public const int TAB_HOTKEY = 4;

    /// <summary>
    /// Parent whose direct children each carry a TabButton; both InitPopup and TabOnClick iterate
    /// over it.
    /// </summary>
    public Transform tabGroup;
    public GameObject[] lstPanel;


    #region INFO
    public Text screenName;
    public Text labelVip;
    public Text labelLevel;
    public Text labelExp;
    public Text labelTrophy;
    public Text labelRankName;
    public Image processLevel;
    public Image iconRank;
    public Image iconAvatar;
    public CanvasAvatarUI mPlayerControl;
    #endregion

    #region SETTING
    public Image iconMusicBg;
    public Image iconSoundFx;
    public Image iconDpad;
    public Image iconJoystick;
    public Image iconJoystick2;
    public Image iconJoystick3;

    public Text countWinTeam;
    public Text countLoseTeam;
    public Text percentWinTeam;

    public Text userId;
    public GameObject linkFbBnt;
    public GameObject btnGiftCode;
    public GameObject btnUpdateProfile;

    public Image bgrDisplay;
    public RectTransform transDisplay;
    public GameObject content;

    public Image bgrLanguage;
    public RectTransform transLanguage;
    #endregion

    #region SETAVATAR
    public GridPoolGroup groupItemAvatar;
    /// <summary>
    /// Avatar rows built from the server's avatar status reply. While this list has entries,
    /// reopening the avatar tab rebinds it instead of asking the server again.
    /// </summary>
    private List<object> lstAvatar = new List<object>();
    #endregion

    #region LIBRARY
    /// <summary>
    /// Set in InitPopup and may be null when no GameSelectScene exists, so the avatar-change reply
    /// checks it before updating the home avatar sprite.
    /// </summary>
    GameSelectScene homeScene;
    #endregion

    /// <summary>
    /// Must be called once after the popup is created. It looks up the home scene, registers how
    /// avatar cells are bound, gives each tab its click callback, opens tabDef, and plays the entry
    /// slide.
    /// </summary>
    public void InitPopup(int tabDef = TAB_INFO)
    {
        homeScene = FindObjectOfType<GameSelectScene>();
        // The binder is registered before TabOnClick below because opening the avatar tab with a
        // cached list calls setAdapter straight away.
        groupItemAvatar.howToUseCellData((GameObject go, object data) => {
            ItemUserAvatar script = go.GetComponent<ItemUserAvatar>();
            UserAvatarModel model = (UserAvatarModel)data;
            script.InitItem(model, new CallFunc(ItemClick, data));
        });
        foreach (Transform objTab in tabGroup)
        {
            TabButton script = objTab.GetComponent<TabButton>();
            // Each tab passes its own id back to TabOnClick as the callback argument.
            script.onClick = new CallFunc(TabOnClick, script.id);
        }
        TabOnClick(tabDef);
        // Entry animation: content slides to the origin.
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true, null));
    }
    void Start()
    {
        // While UserModel reports submitting, the gift-code and update-profile buttons are hidden.
        // Outside the Vietnamese language, tab_info is hidden along with both buttons.
        if (UserModel.getInstance().submitting)
        {
            btnGiftCode.SetActive(false);
            btnUpdateProfile.SetActive(false);
        }
        if (I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese")
        {
            tab_info.SetActive(true);
        }
        else
        {
            tab_info.SetActive(false);
            btnUpdateProfile.SetActive(false);
            btnGiftCode.SetActive(false);
        }
    }

    /// <summary>
    /// obj must be a boxed int tab id. The matching tab is highlighted and all others are dimmed,
    /// the panel at that index is shown, and the rest are hidden. The tab then either draws local
    /// data or requests it.
    /// </summary>
    public void TabOnClick(object obj)
    {
        int tabId = (int)obj;
        foreach (Transform objTab in tabGroup)
        {
            TabButton script = objTab.GetComponent<TabButton>();
            if (tabId == script.id)
            {
                script.TabShowImage();
            }
            else
            {
                script.TabHideImage();
            }
        }
        // Panels are matched by array index, so lstPanel must be ordered by tab id; an id past the
        // end of the array shows no panel.
        for (int i = 0; i < lstPanel.Length; i++)
        {
            if (i == tabId)
            {
                Util.show(lstPanel[i]);
            }
            else
            {
                Util.hide(lstPanel[i]);
            }
        }
        switch (tabId)
        {
            case TAB_INFO:
                // The server is asked only when the cached profile has expired. The reply, event
                // 121 in ProcessKEvent, calls setData and refreshes the cache; otherwise setData
                // draws straight from UserModel.
                if (UserModel.getInstance().ExpiredTimeCache(DataCache.HISTORY_INFOR))
                {
                    Game.GetInstance().session.GetHistoryPlayer(UserModel.getInstance().userId);
                }
                else
                {
                    setData();
                }
                break;
            case TAB_SETTING:
                updateUI();
                break;
            case TAB_SETAVATAR:
                // An empty list means no status reply has been received yet, so one is requested,
                // and event 139 builds and binds the list when it arrives.
                if(lstAvatar.Count <= 0)
                {
                    Game.GetInstance().session.UserAvatarStatus();
                }
                else
                {
                    groupItemAvatar.setAdapter(lstAvatar);
                }
                break;
            case TAB_LIBRARY:
                // The library tab has no cache and requests battle history every time it opens.
                Game.GetInstance().session.GetBattleHistory();
                break;
            case TAB_HOTKEY:
                break;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Slides content down out of view and destroys the popup only after the animation's callback
    /// runs.
    /// </summary>
    public void BackClick()
    {
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(()=> {
            Destroy(gameObject);
        })));
    }

    /// <summary>
    /// Redraws every settings control from current state: sound and music icons, the four
    /// control-mode icons, the two sliding switches, and the account buttons chosen by login type.
    /// </summary>
    public void updateUI()
    {
        

        int sfx = GGSoundManager.getInstance().isSFXOn;
        int music = GGSoundManager.getInstance().isMusicOn;

        if (music == 1)
        {
            iconMusicBg.sprite = Util.createSprite("Images/Setting/nen_on");
        }
        else
        {
            iconMusicBg.sprite = Util.createSprite("Images/Setting/nen_off");
        }

        if (sfx == 1)
        {
            iconSoundFx.sprite = Util.createSprite("Images/Setting/hieu_ung_on");
        }
        else
        {
            iconSoundFx.sprite = Util.createSprite("Images/Setting/hieu_ung_off");
        }

        // If useJoyStick matches none of the four modes, the control icons keep their previous
        // sprites.
        if (UserModel.getInstance().mSetting.useJoyStick == UserSettingModel.CONTROL_JOYSTICK_MOVE)
        {
            iconJoystick.sprite = Util.createSprite("Images/Setting/joy_on");
            iconJoystick2.sprite = Util.createSprite("Images/Setting/joy_off");
            iconJoystick3.sprite = Util.createSprite("Images/Setting/joy_off");
            iconDpad.sprite = Util.createSprite("Images/Setting/dp_off");
        }
        else if (UserModel.getInstance().mSetting.useJoyStick == UserSettingModel.CONTROL_JOYSTICK_FIX_NEW)
        {
            iconJoystick.sprite = Util.createSprite("Images/Setting/joy_off");
            iconJoystick2.sprite = Util.createSprite("Images/Setting/joy_on");
            iconJoystick3.sprite = Util.createSprite("Images/Setting/joy_off");
            iconDpad.sprite = Util.createSprite("Images/Setting/dp_off");
        }
        else if (UserModel.getInstance().mSetting.useJoyStick == UserSettingModel.CONTROL_JOYSTICK_FIX_OLD)
        {
            iconJoystick.sprite = Util.createSprite("Images/Setting/joy_off");
            iconJoystick2.sprite = Util.createSprite("Images/Setting/joy_off");
            iconJoystick3.sprite = Util.createSprite("Images/Setting/joy_on");
            iconDpad.sprite = Util.createSprite("Images/Setting/dp_off");
        }
        else if (UserModel.getInstance().mSetting.useJoyStick == UserSettingModel.CONTROL_DPAD)
        {
            iconJoystick.sprite = Util.createSprite("Images/Setting/joy_off");
            iconJoystick2.sprite = Util.createSprite("Images/Setting/joy_off");
            iconJoystick3.sprite = Util.createSprite("Images/Setting/joy_off");
            iconDpad.sprite = Util.createSprite("Images/Setting/dp_on");
        }

        // Switch knobs sit at x = 58 or -58. Name display 1 puts its knob at 58, and language 0
        // puts its knob at 58; for example, language 2 shows at -58.
        if (UserModel.getInstance().mSetting.displayNameIngame == 1)
        {
            transDisplay.anchoredPosition = new Vector2(58, 0);
        }
        else
        {
            transDisplay.anchoredPosition = new Vector2(-58, 0);
        }

        if (UserModel.getInstance().mSetting.languageIngame == 0)
        {
            transLanguage.anchoredPosition = new Vector2(58, 0);
        }
        else
        {
            transLanguage.anchoredPosition = new Vector2(-58, 0);
        }
        // Both account buttons are hidden first, so each call starts from hidden and only the
        // branch for the current login type shows one again.
        Util.hide(m_GoChangePwd);
        Util.hide(m_GoLinkAcc);
        // xem co dang nhap fb hay playnow hay ko
        if (UserModel.getInstance().mSave.loginType == SaveData.LOGIN_NORMAL)
        {
            Util.show(m_GoChangePwd);
        }
        // Play-now and Facebook accounts get the link button only while no linked username is
        // saved.
        if (UserModel.getInstance().mSave.loginType == SaveData.LOGIN_PLAYNOW || UserModel.getInstance().mSave.loginType == SaveData.LOGIN_FACEBOOk)
        {
            if (string.IsNullOrEmpty(UserModel.getInstance().mSave.usernameLink))
            {
                Util.show(m_GoLinkAcc);
            }
        }
        // Update-profile is hidden for play-now and Facebook logins. Normal logins see it only
        // under Vietnamese; under any other language it is hidden together with the gift-code
        // button.
        if (UserModel.getInstance().mSave.loginType == SaveData.LOGIN_PLAYNOW || UserModel.getInstance().mSave.loginType == SaveData.LOGIN_FACEBOOk)
        {
            Util.hide(btnUpdateProfile);
        }
        else if (UserModel.getInstance().mSave.loginType == SaveData.LOGIN_NORMAL)
        {
            if (I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese")
            {
                Util.show(btnUpdateProfile);
            }
            else
            {
                Util.hide(btnUpdateProfile);
                Util.hide(btnGiftCode);
            }
        }
    }

    /// <summary>
    /// Shows the toast, then puts the device's unique identifier on the clipboard. CopyUserId below
    /// does the same with UserModel.userId.
    /// </summary>
    public void CopyUDID()
    {
        Util.ShowToast("Copied UDID!", 2);
        UniClipboard.SetText(SystemInfo.deviceUniqueIdentifier);
    }
    public void CopyUserId()
    {
        Util.ShowToast("Copied User Id!", 2);
        UniClipboard.SetText(UserModel.getInstance().userId.ToString());
    }

    /*
     * Link Fb
     */
    public void LinkFacebook()
    {
        // Runs as the Facebook login callback: it toasts a localized success text and passes the
        // Facebook id and token to the session through ConnectWithFb.
        FBUtilities.FBUtilitiesDelegate wb = (data) => {
            string strLoginSuccess = LocalizationManager.GetTranslation("Lienketfbthanhcong"); //"Liên kết facebook thành công";
            Util.ShowToast(strLoginSuccess, 2);
            Game.GetInstance().session.ConnectWithFb(FBUtilities.facebook.Id, FBUtilities.facebook.Token);
        };
        FBUtilities.facebook.Login(wb);
    }

    public void EventLinkFb(object obj)
    {        
    }
    /// <summary>
    /// value should be one of the UserSettingModel CONTROL_ constants that updateUI checks. The
    /// value is stored and saved, the icons are redrawn, and setControl is called on a GameScene if
    /// one is found on "Script".
    /// </summary>
    public void btnControlClicked(int value)
    {
        UserModel.getInstance().mSetting.useJoyStick = value;

        UserModel.getInstance().saveSetting();
        updateUI();

        GameObject sObject = GameObject.Find("Script");
        if (sObject != null)
        {
            GameScene sc = sObject.GetComponent<GameScene>();
            if (sc != null)
            {
                sc.setControl();
            }
        }
    }

    public void btnSound()
    {
        // Flips the sound-effects flag in GGSoundManager; updateUI then reads isSFXOn again so the
        // icon matches. btnMusic does the same for music.
        GGSoundManager.getInstance().onOffSFX();
        updateUI();
    }

    public void btnMusic()
    {
        GGSoundManager.getInstance().onOffMusic();
        updateUI();
    }

    public void btnDisplayClicked()
    {
        // Toggles between 0 and 1, and any other stored value becomes 1. The setting is then saved
        // and redrawn, and a found GameScene refreshes player names.
        if (UserModel.getInstance().mSetting.displayNameIngame == 1)
        {
            UserModel.getInstance().mSetting.displayNameIngame = 0;
        }
        else
        {
            UserModel.getInstance().mSetting.displayNameIngame = 1;
        }

        UserModel.getInstance().saveSetting();
        updateUI();

        GameObject sObject = GameObject.Find("Script");
        if (sObject != null)
        {
            GameScene sc = sObject.GetComponent<GameScene>();
            if (sc != null)
            {
                sc.showPlayerName();
            }
        }
    }

    public void btnLanguageClicked()
    {
        // Flips 0 and 1; a stored 2 is left as is. The setting is saved and the switch is redrawn
        // before the language itself is applied.
        if (UserModel.getInstance().mSetting.languageIngame == 0)
        {
            UserModel.getInstance().mSetting.languageIngame = 1;
        }
        else if (UserModel.getInstance().mSetting.languageIngame == 1)
        {
            UserModel.getInstance().mSetting.languageIngame = 0;
        }
        UserModel.getInstance().saveSetting();
        updateUI();

        // Applies the value to I2 Localization, the saved language code and the session. For
        // example, 0 becomes 1, giving "English" and "en"; 1 becomes 0, giving "Vietnamese" and
        // "vi"; 2 stays 2, giving "Chinese" and "cn".
        if (UserModel.getInstance().mSetting.languageIngame == 1)
        {
            LocalizationManager.CurrentLanguage = "English";
            UserModel.getInstance().mSave.language = "en";
            Game.GetInstance().session.setLanguage("en");
        }
        else if (UserModel.getInstance().mSetting.languageIngame == 0)
        {
            LocalizationManager.CurrentLanguage = "Vietnamese";
            UserModel.getInstance().mSave.language = "vi";
            Game.GetInstance().session.setLanguage("vi");
        }
        else if (UserModel.getInstance().mSetting.languageIngame == 2)
        {
            LocalizationManager.CurrentLanguage = "Chinese";
            UserModel.getInstance().mSave.language = "cn";
            Game.GetInstance().session.setLanguage("cn");
        }
        // mSave is written after the new language code is set, then DatabaseModel.setLanguge runs
        // with the language already switched.
        UserModel.getInstance().mSave.save();
        DatabaseModel.getInstance().setLanguge();
    }

    /**
	 * Lock Friend
	 */
    

    public void LockAddFriend()
    {
        // Flips the flag locally and notifies the session. A later event 91 reply overwrites the
        // value from the server and stores it in PlayerPrefs.
        if (UserModel.getInstance().lockAddFriend == 1)
        {
            UserModel.getInstance().lockAddFriend = 0;
        }
        else
        {
            UserModel.getInstance().lockAddFriend = 1;
        }
        
        Game.GetInstance().session.LockAddFriend();
        updateUI();
    }

    public void btnLogOut()
    {
        Game.GetInstance().session.logout();
    }
    [SerializeField]
    InputField m_InputGiftCode;

    public void onUpdateProfile()
    {
        PopupUpdateInfoController.showYourSelf();
    }

    
    /// <summary>
    /// Fills the info panel entirely from UserModel: avatar, name, level bar, trophies, VIP, rank,
    /// equipped avatar parts, win and loss counts, and user id.
    /// </summary>
    public void setData()
    {
        iconAvatar.sprite = Util.createUserAvatar(UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR));        
        screenName.text = UserModel.getInstance().userName;
        
        labelLevel.text = string.Empty + UserModel.getInstance().mLevel.getLevel();
        // Below max level, the bar fills exp over the exp needed for the next level. For example,
        // exp 150 with ExpUserUpLevel(level + 1) = 300 fills 0.5 and shows "150/300". At max level
        // the fill is left as it was and the label shows a localized max text.
        if(UserModel.getInstance().mLevel.currLevel < BombConstant.LEVEL_USER_MAX)
        {
            processLevel.fillAmount = ((float)UserModel.getInstance().mLevel.getExp()) / ((float)BombConstant.ExpUserUpLevel(UserModel.getInstance().mLevel.getLevel() + 1));
        }
        labelTrophy.text = " " + UserModel.getInstance().getTrophy();
        if (UserModel.getInstance().mLevel.currLevel < BombConstant.LEVEL_USER_MAX)
        {
            labelExp.text = string.Concat(UserModel.getInstance().mLevel.getExp(),"/", BombConstant.ExpUserUpLevel(UserModel.getInstance().mLevel.getLevel() + 1)); 
        }
        else
        {
            string strMax = LocalizationManager.GetTranslation("Capdomax"); // "Cap do max";
            labelExp.text = strMax;
        }
        
        labelVip.text = "VIP " + UserModel.getInstance().VIP;
        labelRankName.text = string.Empty + UserModel.getInstance().getRankName();
        iconRank.sprite = Util.createSpriteRank((int)UserModel.getInstance().getRank(), false);

        mPlayerControl.initAvatar(UserModel.getInstance().mAvatar.arrAvatar.ToArray());


        countWinTeam.text = UserModel.getInstance().mWinrate.CountWin + string.Empty;
        countLoseTeam.text = UserModel.getInstance().mWinrate.CountLose + string.Empty;
        // Format ".0" has no digit placeholder before the point, so 66.666 shows "66.7" and 0.5
        // shows ".5".
        percentWinTeam.text = UserModel.getInstance().mWinrate.PercentWin().ToString(".0") + "%";

        userId.text = "ID: " + UserModel.getInstance().userId.ToString();
    }

    /// <summary>
    /// Loads the gift-code popup prefab, instantiates it and parents it under
    /// Util.CanvasPopupPanel.
    /// </summary>
    public void sendGiftCode()
    {
        Object obj = Util.createPrefab("Prefabs/Common/PopupGiftCode");
        GameObject parent = Instantiate(obj) as GameObject;
        parent.transform.SetParent(Util.CanvasPopupPanel);
    }

    [SerializeField]
    GameObject m_GoChangePwd, m_GoLinkAcc;
    /// <summary>
    /// Bound to each avatar cell through InitPopup. A locked item asks to buy it in gold or gems.
    /// An owned item that differs from the current avatar asks to switch. Tapping the current
    /// avatar does nothing.
    /// </summary>
    public void ItemClick(object data)
    {
        UserAvatarModel item = (UserAvatarModel)data;
        if (!item.unlocked)
        {
            // priceType 1 is priced in gold; any other type takes the gem branch below.
            if (item.priceType == 1)
            {
                string strC1 = LocalizationManager.GetTranslation("Banmuonmuaavatarnay"); //"Bạn muốn mua Avatar này";
                string strBankhongduvang = LocalizationManager.GetTranslation("Bankhongduvang");
                string strBancomuonmuavang = LocalizationManager.GetTranslation("Bancomuonmuathemvang");
                string strGold = LocalizationManager.GetTranslation("Vang");
                Util.ShowConfirm(strC1 + " " + "<color=\"#00FF36FF\">" + item.price.ToString() + "</color>" + " " + strGold,
                 new CallFunc(() =>
                {
                    // The balance is checked locally when the player confirms. On success,
                    // BuyUserAvatar is sent and the item is marked unlocked at once, before event
                    // 138 arrives.
                    if (UserModel.getInstance().getGold() >= item.price)
                    {
                        Game.GetInstance().session.BuyUserAvatar(item.idItem);
                        item.unlocked = true;
                    }
                    else
                    {
                        // Short on gold: a second confirm whose accept button calls
                        // TopBarController.GoldAddClick.
                        Util.ShowConfirm(strBankhongduvang + "\n" + strBancomuonmuavang,
                        new CallFunc(() => {
                            TopBarController top = FindObjectOfType<TopBarController>();
                            top.GoldAddClick();
                        }),
                        null,
                        "Đồng ý",
                        "Hủy");
                    }
                }),
                null,
                "Đồng ý",
                "Hủy");
            }
            else
            {
                string strBanmuonmuaavatarnay = LocalizationManager.GetTranslation("Banmuonmuaavatarnay"); //"Bạn muốn mua Avatar này";
                string strGem = LocalizationManager.GetTranslation("Kimcuong");
                string strbankhongdukimcuong = LocalizationManager.GetTranslation("Bankhongdungocdemua");
                string strBancomuomuadukimcuong = LocalizationManager.GetTranslation("Bancomuonmuakimcuong");
                Util.ShowConfirm(strBanmuonmuaavatarnay + " " + "<color=\"#00FF36FF\">" + item.price.ToString() + "</color>" + " " + strGem,
                    new CallFunc(() =>
                {
                    // Same flow as the gold branch, using the gem balance and gem texts.
                    if (UserModel.getInstance().getGem() >= item.price)
                    {
                        Game.GetInstance().session.BuyUserAvatar(item.idItem);
                        item.unlocked = true;
                    }
                    else
                    {
                        // Short on gems: a second confirm whose accept button also calls
                        // TopBarController.GoldAddClick.
                        Util.ShowConfirm(strbankhongdukimcuong + "\n" + strBancomuomuadukimcuong,
                        new CallFunc(() => {
                            TopBarController top = FindObjectOfType<TopBarController>();
                            top.GoldAddClick();
                        }),
                        null,
                        "Đồng ý",
                        "Hủy");
                    }
                }),
                null,
                "Đồng ý",
                "Hủy");
            }
        }
        else
        {
            // Switching uses the same BuyUserAvatar request with the item id. Event 138 then sets
            // it as the user avatar.
            if (item.idItem != UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR))
            {
                Util.ShowConfirm(I2.Loc.ScriptLocalization.Banmuonthaydoiavatar,
                new CallFunc(() => {
                    Game.GetInstance().session.BuyUserAvatar(item.idItem);
                   
                }),
                null,
                "Đồng ý",
                "Hủy");

            }
        }
    }

    public void viewRankDetail()
    {
        PopupRankDetail.showYourSelf();
    }

    public void onChangePwd()
    {
        PopupChangePwd.showYourSelf();
    }

    public void onLinkAccount()
    {
        // The link-account popup's callback hides the link button.
        PopupLinkAccount.showYourSelf(delegate {
            Util.hide(m_GoLinkAcc);
            });
    }

    [SerializeField]
    Text m_TxtWinCons;

    /// <summary>
    /// Handles server replies after the base listener runs. Each branch parses data as the shown
    /// proto type and writes the result into UserModel or the avatar list.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == 121)
        {
            ProtoUser pu = K2Socket1.parse<ProtoUser>(data);
            // winRate holds wins at index 0 and losses at index 1. infor[2] fills m_TxtWinCons
            // after setData redraws.
            UserModel.getInstance().mWinrate.CountWin = (int)pu.winRate[0];
            UserModel.getInstance().mWinrate.CountLose = (int)pu.winRate[1];
            setData();
            // Marks HISTORY_INFOR with 600, so the info tab reuses setData until ExpiredTimeCache
            // reports it expired.
            UserModel.getInstance().setDataCache(DataCache.HISTORY_INFOR, 600);
            m_TxtWinCons.text = pu.infor[2] + string.Empty;
        }
        else if (eventId == 91)
        {
            CommonVector cv = K2Socket1.parse<CommonVector>(data);

            UserModel.getInstance().lockAddFriend = (int)cv.aNumber[0];

            // The value from the server is also written to PlayerPrefs under "LockAddFriend".
            PlayerPrefs.SetInt("LockAddFriend", UserModel.getInstance().lockAddFriend);
        }
        else if (eventId == 139)
        {
            
            CommonVector cv = K2Socket1.parse<CommonVector>(data);
            // Cleared so a repeated reply replaces the list instead of adding to it.
            lstAvatar.Clear();
            // The payload is flat triples of id, price type and price. The two i++ inside the body
            // plus the loop step advance one triple per pass. For example, [5,1,200, 7,0,0] adds
            // avatar 5 costing 200 of type 1 (if dataAvatarHeroUser has id 5) and skips 7 because
            // its price type is 0. Price 0 marks an item unlocked.
            for (int i = 0; i < cv.aNumber.Count; i++)
            {
                UserAvatarModel item = new UserAvatarModel();
                item.idItem = (int)cv.aNumber[i++];
                item.imgId = item.idItem;
                item.itemName = DatabaseModel.getInstance().getUserAvatarById(item.idItem).itemName;
                item.priceType = (int)cv.aNumber[i++];
                item.price = cv.aNumber[i];
                if(item.price == 0)
                {
                    item.unlocked = true;
                }
                if (item.priceType != 0)
                {
                    if (DatabaseModel.getInstance().dataAvatarHeroUser.ContainsKey(item.idItem))
                    {
                        lstAvatar.Add(item);
                    }
                }
            }
            groupItemAvatar.setAdapter(lstAvatar);
        }
        else if (eventId == 138)
        {
            CommonVector cv = K2Socket1.parse<CommonVector>(data);

            // aNumber[1] picks the currency (1 is gold, anything else is gems), aNumber[2] goes to
            // SetGold or SetGem, and aNumber[0] becomes the user avatar.
            if (cv.aNumber[1] == 1)
            {
                UserModel.getInstance().SetGold(cv.aNumber[2]);
            }
            else
            {
                UserModel.getInstance().SetGem(cv.aNumber[2]);
            }
            UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.USER_AVATAR, (int)cv.aNumber[0]);

            if (homeScene != null)
            {
                homeScene.avatar.sprite = Util.createUserAvatar(UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR));
            }
            
            // Rebinding redraws the cells, so price badges and the tick follow the changed
            // unlocked flags and avatar.
            groupItemAvatar.setAdapter(lstAvatar);
        }
    }

    /// <summary>
    /// Shown or hidden by Start depending on the current localization language.
    /// </summary>
    public GameObject tab_info;
}
