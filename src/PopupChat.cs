/*
 * Runs the chat popup: four tabs (world, room, admin, clan) share one pooled list view, and their
 * messages live in MiniModel lists. fillData sets up the tabs and the pool and then selects a tab.
 * Switching tabs requests fresh data when that channel's refresh countdown has run out, and Update
 * keeps polling on those countdowns. Incoming chat list events become ChatModel items that are
 * merged into the matching list, after which setAdapter redraws the current tab. World and clan
 * sends are throttled by per-popup cooldowns, while room and admin messages are appended locally
 * as soon as they are sent.
 */
using System;
using System.Collections.Generic;
using com.proto;
using I2.Loc;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupChat : GameStateListener
{
    /// <summary>
    /// Poll intervals used to restart the MiniModel refresh countdowns. setChatWorld and
    /// setChatClan reassign the world and clan values to 10 or 30, depending on whether the last
    /// reply brought new messages.
    /// </summary>
    public static long TIME_REFRESH_WORLD = 30L;

    public static long TIME_REFRESH_CLAN = 30L;

    public static long TIME_REFRESH_ADMIN = 60L;

    /// <summary>
    /// Cooldowns started after each world or clan send; onSend refuses another send until the
    /// countdown reaches zero.
    /// </summary>
    public static long TIME_QUICK_WORLD = 10L;

    public static long TIME_QUICK_CLAN = 10L;

    [SerializeField]
    private Text m_TxtLoa;

    [SerializeField]
    private Transform m_TabGroup;

    [SerializeField]
    private VerticalPoolGroup m_PoolChat;

    [SerializeField]
    private InputField m_InputField;

    [SerializeField]
    private ItemChat m_PreItemChat;

    [SerializeField]
    private GameObject m_GoContent;

    [SerializeField]
    private GameObject m_GoLoa;

    [SerializeField]
    private GameObject m_GoFbGroup;

    /// <summary>
    /// Tab ids match TagsScript.ID on the children of m_TabGroup and the switch cases in
    /// tabOnClick, setAdapter and onSend.
    /// </summary>
    public const int TAB_WORLD = 0;

    public const int TAB_ROOM = 1;

    public const int TAB_ADMIN = 2;

    public const int TAB_CLAN = 3;

    /// <summary>
    /// Set when a popup is shown and cleared only when onClose's slide-out animation finishes.
    /// </summary>
    public static bool isShow;

    /// <summary>
    /// Holds -1 after initTab, so the first tabOnClick is never skipped as a repeat.
    /// </summary>
    private int m_CurrentTab;

    private bool m_IsInitPool;

    private bool m_IsInitTab;

    /// <summary>
    /// Remaining send cooldowns for world and clan chat in this popup instance, reduced in Update.
    /// </summary>
    private TimeStruct m_QuickWorld;

    private TimeStruct m_QuickClan;

    /// <summary>
    /// Welcome entry rebuilt by fillData and placed at the head of the admin list by setChatAdmin.
    /// </summary>
    private ChatModel m_AdminWelcom;

    /// <summary>
    /// Off-screen anchored position: Awake parks the content here and onClose slides it back here.
    /// </summary>
    private Vector2 v2_target = new Vector2(0f, 640f);

    public static string FB_GROUP_URL = "http://community.example/hoi";

    /// <summary>
    /// Order matters here. initTab resets m_CurrentTab to -1 so tabOnClick cannot return early, and
    /// initPool must install the cell delegates before tabOnClick fills the pool through
    /// setAdapter.
    /// </summary>
    public void fillData(int tabId, bool needRoom)
    {
        initTab(needRoom);
        initPool();
        tabOnClick(tabId);
        // The group link button is shown only when the current language is "Vietnamese"; Start may
        // hide it again.
        if (LocalizationManager.CurrentLanguage == "Vietnamese")
        {
            m_GoFbGroup.SetActive(value: true);
        }
        else
        {
            m_GoFbGroup.SetActive(value: false);
        }
        m_AdminWelcom = new ChatModel();
        m_AdminWelcom.userId = 1L;
        m_AdminWelcom.avatarId = 0;
        m_AdminWelcom.name = "Admin";
        string message = ScriptLocalization.Thongbaoloi;
        m_AdminWelcom.message = message;
        m_AdminWelcom.channel = 2;
        m_AdminWelcom.vip = 0;
        m_AdminWelcom.timeCreated = Timer.CurrentTimeSeconds;
        // The object is activated first, then the content slides in from the position set in
        // Awake.
        Util.show(base.gameObject);
        isShow = true;
        StartCoroutine(Util.PopupMove(m_GoContent, new Vector3(0f, -10f), toNormal: true));
    }

    public void tabOnClick(int id)
    {
        // Reselecting the active tab does nothing, so it causes no refresh request and no redraw.
        if (m_CurrentTab == id)
        {
            return;
        }
        m_CurrentTab = id;
        m_InputField.text = string.Empty;
        foreach (Transform item in m_TabGroup)
        {
            TagsScript component = item.GetComponent<TagsScript>();
            if (component.ID == id)
            {
                component.turnOn();
            }
            else
            {
                component.turnOff();
            }
        }
        // The speaker counter is visible only on the world tab.
        Util.hide(m_GoLoa);
        switch (id)
        {
            case 0:
                // A request is sent only when the channel's countdown has run out, and the
                // countdown then restarts. Otherwise the cached list is shown. The room tab sends
                // no request and shows lstChatRoom as it is.
                if (MiniModel.Instance.refreshChatWorld <= 0)
                {
                    MiniModel.Instance.refreshChatWorld = TIME_REFRESH_WORLD;
                    Game.GetInstance().session.GetDataWorldChat(MiniModel.Instance.chatWorldLastReqTime);
                }
                Util.show(m_GoLoa);
                break;
            case 2:
                if (MiniModel.Instance.refreshChatAdmin <= 0)
                {
                    MiniModel.Instance.refreshChatAdmin = TIME_REFRESH_ADMIN;
                    Game.GetInstance().session.chatAdminList();
                }
                break;
            case 3:
                if (MiniModel.Instance.refreshChatClan <= 0)
                {
                    MiniModel.Instance.refreshChatClan = TIME_REFRESH_CLAN;
                    Game.GetInstance().session.ClanChatList(MiniModel.Instance.chatClanLastReqTime);
                }
                break;
        }
        // The tab is always redrawn from the cached list at once, before any reply arrives.
        setAdapter(toFirst: true, toLast: true);
    }

    public void setAdapter(bool toFirst, bool toLast)
    {
        // Each case copies the tab's typed MiniModel list into a List<object> for the pool; any
        // other tab value leaves the pool unchanged.
        switch (m_CurrentTab)
        {
            case 1:
                {
                    List<object> list3 = new List<object>();
                    for (int j = 0; j < MiniModel.Instance.lstChatRoom.Count; j++)
                    {
                        list3.Add(MiniModel.Instance.lstChatRoom[j]);
                    }
                    m_PoolChat.setAdapter(list3, toFirst);
                    break;
                }
            case 0:
                {
                    List<object> list5 = new List<object>();
                    for (int l = 0; l < MiniModel.Instance.lstChatWorld.Count; l++)
                    {
                        list5.Add(MiniModel.Instance.lstChatWorld[l]);
                    }
                    m_PoolChat.setAdapter(list5, toFirst);
                    break;
                }
            case 2:
                {
                    List<object> list4 = new List<object>();
                    for (int k = 0; k < MiniModel.Instance.lstChatAdmin.Count; k++)
                    {
                        list4.Add(MiniModel.Instance.lstChatAdmin[k]);
                    }
                    m_PoolChat.setAdapter(list4, toFirst);
                    break;
                }
            case 3:
                {
                    List<object> list2 = new List<object>();
                    for (int i = 0; i < MiniModel.Instance.lstChatClan.Count; i++)
                    {
                        list2.Add(MiniModel.Instance.lstChatClan[i]);
                    }
                    m_PoolChat.setAdapter(list2, toFirst);
                    break;
                }
        }
        // toLast scrolls to the end of the list, where new entries are appended.
        if (toLast)
        {
            m_PoolChat.scrollToLast(0.02f);
        }
    }

    public void onSend()
    {
        // The input is cleaned and stripped of HTML first; a result that is empty or exactly one
        // space is dropped and the field is cleared.
        string message = Util.cleanString(m_InputField.text);
        string text = Util.stripHTML(message);
        if (string.IsNullOrEmpty(text) || text.Equals(" "))
        {
            m_InputField.text = string.Empty;
            return;
        }
        m_InputField.text = string.Empty;
        // Room and admin messages are both sent and shown immediately, as a local ChatModel built
        // from the player's own profile.
        if (m_CurrentTab == 1 || m_CurrentTab == 2)
        {
            ChatModel chatModel = new ChatModel();
            chatModel.userId = UserModel.getInstance().userId;
            chatModel.avatarId = UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR);
            chatModel.name = UserModel.getInstance().userName;
            chatModel.message = text;
            chatModel.vip = UserModel.getInstance().VIP;
            chatModel.timeCreated = Timer.CurrentTimeSeconds;
            if (m_CurrentTab == 1)
            {
                Game.GetInstance().session.ChatText(text);
                // Room messages are tagged channel -1 and admin ones channel 2; channel 2 also
                // stops onClickToViewFewInfo from opening a profile.
                chatModel.channel = -1;
                MiniModel.Instance.lstChatRoom.Add(chatModel);
            }
            else if (m_CurrentTab == 2)
            {
                Game.GetInstance().session.chatAdmin(text);
                chatModel.channel = 2;
                MiniModel.Instance.lstChatAdmin.Add(chatModel);
            }
            setAdapter(toFirst: false, toLast: true);
        }
        else if (m_CurrentTab == 0)
        {
            // While m_QuickWorld is positive, the send is refused with a toast showing the time
            // left. After a send the cooldown restarts at TIME_QUICK_WORLD. The list is not
            // changed here; world entries are added only in setChatWorld.
            if (m_QuickWorld > 0L)
            {
                string Ha = ScriptLocalization.Haydoi;
                string Giaydechattiep = ScriptLocalization.Giaydechattiep;
                Util.ShowToast(Ha + m_QuickWorld.time + Giaydechattiep);
            }
            else
            {
                Game.GetInstance().session.WorldChat(MiniModel.Instance.chatWorldLastReqTime, text);
                m_QuickWorld = TIME_QUICK_WORLD;
            }
        }
        else if (m_CurrentTab == 3)
        {
            // Clan chat uses the same cooldown scheme, with m_QuickClan and TIME_QUICK_CLAN.
            if (m_QuickClan > 0L)
            {
                string Ha2 = ScriptLocalization.Haydoi;
                string Giaydechattiep2 = ScriptLocalization.Giaydechattiep;
                Util.ShowToast(Ha2 + m_QuickClan.time + Giaydechattiep2);
            }
            else
            {
                Game.GetInstance().session.ClanChat(MiniModel.Instance.chatClanLastReqTime, text);
                m_QuickClan = TIME_QUICK_CLAN;
            }
        }
    }

    public void onClose()
    {
        // Slides the content back to v2_target, and only then hides the object and clears isShow.
        StartCoroutine(Util.PopupMove(m_GoContent, v2_target, toNormal: false, new CallFunc(delegate
        {
            Util.hide(base.gameObject);
            isShow = false;
        })));
    }

    public void openFbGroup()
    {
        Application.OpenURL(FB_GROUP_URL);
    }

    public void loaClick()
    {
        PopupShopController.showYourSelf();
    }

    /// <summary>
    /// Labels are refreshed on every call, but the click callback is attached only the first time.
    /// Every tab is shown first; then the room tab is hidden when needRoom is false, and the clan
    /// tab when the player has no clan (clanId &lt;= 0).
    /// </summary>
    private void initTab(bool needRoom)
    {
        foreach (Transform item in m_TabGroup)
        {
            TagsScript component = item.GetComponent<TagsScript>();
            if (component.ID == 0)
            {
                component.Label = ScriptLocalization.thegioi;
            }
            else if (component.ID == 1)
            {
                component.Label = ScriptLocalization.phongdau;
            }
            else if (component.ID == 2)
            {
                component.Label = ScriptLocalization.admin;
            }
            else if (component.ID == 3)
            {
                component.Label = ScriptLocalization.banghoi;
            }
            if (!m_IsInitTab)
            {
                component.callback(delegate (int id)
                {
                    tabOnClick(id);
                });
            }
            Util.show(item.gameObject);
            if (component.ID == 1 && !needRoom)
            {
                Util.hide(item.gameObject);
            }
            if (component.ID == 3 && UserModel.getInstance().clan.clanId <= 0)
            {
                Util.hide(item.gameObject);
            }
        }
        m_CurrentTab = -1;
        m_IsInitTab = true;
    }

    private void initPool()
    {
        // Runs once per popup. The data delegate fills each ItemChat and wires its click. The size
        // delegate measures a row by filling the template m_PreItemChat with that index's data and
        // reading its contentSize.
        if (!m_IsInitPool)
        {
            m_IsInitPool = true;
            m_PoolChat.howToUseCellData(delegate (GameObject go, object data)
            {
                ItemChat component = go.GetComponent<ItemChat>();
                component.fillData((ChatModel)data);
                component.onClickCallback(onClickToViewFewInfo);
            });
            m_PoolChat.howToUseCellSize(delegate (int index)
            {
                m_PreItemChat.fillData((ChatModel)m_PoolChat.getCellData(index));
                return m_PreItemChat.contentSize;
            });
        }
    }

    private void onClickToViewFewInfo(ChatModel model)
    {
        // No profile opens for admin-channel entries or for the player's own messages. Reporting
        // is turned off for channel 1 entries with a non-zero messageType.
        if (model.channel != 2 && model.userId != UserModel.getInstance().userId)
        {
            bool report = true;
            if (model.channel == 1 && model.messageType != 0)
            {
                report = false;
            }
            Util.ShowInfoUserCommon((int)model.userId, report, PopupReport.OPTIONS_1);
        }
    }

    /// <summary>
    /// Count of the LOA item in inventory category 3, or 0 when the player holds none.
    /// </summary>
    private long numberLoa
    {
        get
        {
            List<ItemModel> listItem = UserModel.getInstance().inventory.getListItem(3);
            for (int i = 0; i < listItem.Count; i++)
            {
                if (listItem[i].idItem == ItemConsumeModel.LOA)
                {
                    return listItem[i].number;
                }
            }
            return 0L;
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // Events are ignored while the popup is hidden.
        if (!base.gameObject.activeSelf)
        {
            return;
        }
        if (eventId == 93 || eventId == 94 || eventId == 125 || eventId == 160 || eventId == 159)
        {
            ProtoListChat protoListChat = K2Socket1.parse<ProtoListChat>(data);
            List<ChatModel> list = new List<ChatModel>();
            for (int i = 0; i < protoListChat.aChat.Count; i++)
            {
                ProtoChat protoChat = protoListChat.aChat[i];
                // A channel 1 entry with msgType 6 is a deletion notice. Its message is a JSON
                // array of message ids to remove from the clan list, and the notice itself is not
                // shown.
                if (protoChat.channel == 1 && protoChat.msgType == 6)
                {
                    deleteChatClan(protoChat.message);
                    continue;
                }
                ChatModel chatModel = new ChatModel();
                chatModel.userId = protoChat.userId;
                // An empty avatar becomes "0"; a non-numeric avatar makes int.Parse throw.
                string text = string.IsNullOrEmpty(protoChat.avatar) ? "0" : protoChat.avatar;
                chatModel.avatarId = int.Parse(text);
                chatModel.name = protoChat.name;
                chatModel.message = protoChat.message;
                chatModel.channel = protoChat.channel;
                chatModel.vip = protoChat.vip;
                chatModel.timeCreated = protoChat.time;
                chatModel.messageId = protoChat.msgId;
                chatModel.messageType = protoChat.msgType;
                // For event 125, every entry not from user 1 is relabelled with the local player's
                // id, avatar and name, so those lines show as the player's own.
                if (eventId == 125 && chatModel.userId != 1L)
                {
                    chatModel.userId = UserModel.getInstance().userId;
                    chatModel.avatarId = UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR);
                    chatModel.name = UserModel.getInstance().userName;
                }
                list.Add(chatModel);
            }
            if (eventId == 93 || eventId == 94)
            {
                setChatWorld(list, eventId);
            }
            if (eventId == 125)
            {
                setChatAdmin(list);
            }
            if (eventId == 159 || eventId == 160)
            {
                setChatClan(list);
            }
        }
        else
        {
            // Event 174 hides the clan tab and switches to the world tab, except inside ClanScene;
            // tabOnClick(0) does nothing if world is already current.
            if (eventId != 174)
            {
                return;
            }
            if (SceneManager.GetActiveScene().name.Equals("ClanScene"))
            {
                return;
            }
            foreach (Transform item in m_TabGroup)
            {
                TagsScript component = item.GetComponent<TagsScript>();
                if (component.ID == 3)
                {
                    Util.hide(item.gameObject);
                }
            }
            tabOnClick(0);
        }
    }

    private void setChatWorld(List<ChatModel> lst, int eventId)
    {
        // Entries are appended in reverse order, and the timeCreated of lst[0] becomes the new
        // last-request time. E.g. lst [c, b, a] appends a, b, c and stores c's time.
        long num = MiniModel.Instance.chatWorldLastReqTime;
        bool toLast = false;
        if (lst.Count > 0)
        {
            for (int num2 = lst.Count - 1; num2 >= 0; num2--)
            {
                MiniModel.Instance.lstChatWorld.Add(lst[num2]);
                MiniModel.Instance.lstChatWorldReview.Add(lst[num2]);
            }
            num = lst[0].timeCreated;
            MiniModel.Instance.updateReviewChat = true;
            toLast = true;
        }
        setAdapter(toFirst: false, toLast);
        // A changed timestamp sets the shared world interval to 10, and an unchanged one backs off
        // to 30. The new value takes effect the next time the countdown restarts.
        if (num != MiniModel.Instance.chatWorldLastReqTime)
        {
            MiniModel.Instance.chatWorldLastReqTime = num;
            TIME_REFRESH_WORLD = 10L;
        }
        else
        {
            TIME_REFRESH_WORLD = 30L;
        }
        // Event 94 also uses up one LOA: the first matching stack is decremented, shown in
        // m_TxtLoa and written back through addInventer.
        if (eventId == 94)
        {
            List<ItemModel> listItem = UserModel.getInstance().inventory.getListItem(3);
            for (int i = 0; i < listItem.Count; i++)
            {
                if (listItem[i].idItem == ItemConsumeModel.LOA)
                {
                    listItem[i].number--;
                    m_TxtLoa.text = listItem[i].number + string.Empty;
                    UserModel.getInstance().inventory.addInventer(listItem[i]);
                    break;
                }
            }
        }
    }

    private void setChatAdmin(List<ChatModel> lst)
    {
        // The admin history is replaced as a whole and always starts with the welcome entry.
        MiniModel.Instance.lstChatAdmin.Clear();
        MiniModel.Instance.lstChatAdmin.Add(m_AdminWelcom);
        bool toLast = false;
        if (lst.Count > 0)
        {
            MiniModel.Instance.lstChatAdmin.AddRange(lst);
            toLast = true;
        }
        setAdapter(toFirst: false, toLast);
    }

    private void setChatClan(List<ChatModel> lst)
    {
        long num = MiniModel.Instance.chatClanLastReqTime;
        bool toLast = false;
        if (lst.Count > 0)
        {
            // Appended in reverse order like world chat; lst[0]'s time becomes the clan
            // last-request time, and the clan interval is set to 10 or 30.
            for (int num2 = lst.Count - 1; num2 >= 0; num2--)
            {
                MiniModel.Instance.lstChatClan.Add(lst[num2]);
                MiniModel.Instance.lstChatClanReview.Add(lst[num2]);
            }
            num = lst[0].timeCreated;
            MiniModel.Instance.updateReviewChat = true;
            toLast = true;
        }
        setAdapter(toFirst: false, toLast);
        if (num != MiniModel.Instance.chatClanLastReqTime)
        {
            MiniModel.Instance.chatClanLastReqTime = num;
            TIME_REFRESH_CLAN = 10L;
        }
        else
        {
            TIME_REFRESH_CLAN = 30L;
        }
    }

    private void deleteChatClan(string data)
    {
        JSONArray asArray = JSONNode.Parse(data).AsArray;
        List<int> list = new List<int>();
        for (int i = 0; i < asArray.Count; i++)
        {
            list.Add(asArray[i].AsInt);
        }
        // num-- after RemoveAt re-checks the entry that shifted into that index. E.g. ids [4,5]
        // over list ids [3,4,5]: 4 is removed, giving [3,5], then index 1 is checked again and 5
        // is removed, leaving [3].
        for (int num = 0; num < MiniModel.Instance.lstChatClan.Count; num++)
        {
            if (list.Contains(MiniModel.Instance.lstChatClan[num].messageId))
            {
                MiniModel.Instance.lstChatClan.RemoveAt(num);
                num--;
            }
        }
    }

    /// <summary>
    /// Creates a new popup from the prefab under the popup canvas and opens it on tabId.
    /// </summary>
    public static GameObject showYourSelf(int tabId, bool needRoom)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(Util.createPrefab("Prefabs/Chat/PopupChat")) as GameObject;
        gameObject.transform.SetParent(Util.CanvasPopupPanel);
        PopupChat component = gameObject.GetComponent<PopupChat>();
        component.fillData(tabId, needRoom);
        return gameObject;
    }

    public override void Awake()
    {
        base.Awake();
        // Starts the content off-screen at v2_target so that fillData's PopupMove slides it in.
        m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_target;
    }

    private void Start()
    {
        // Start runs after fillData, which showYourSelf calls right after instantiating, so this
        // hide overrides fillData's language check.
        if (UserModel.getInstance().submitting)
        {
            m_GoFbGroup.SetActive(value: false);
        }
    }

    private void Update()
    {
        // Each refresh countdown is reduced by the time Timer.calculatingTimePass reports. On
        // reaching zero it restarts from the current interval and sends the next poll. Update runs
        // only while the popup is active, so polling stops while it is hidden.
        if (MiniModel.Instance.refreshChatWorld > 0)
        {
            long num = Timer.calculatingTimePass(MiniModel.Instance.refreshChatWorld.timeNow);
            if (num > 0L)
            {
                MiniModel.Instance.refreshChatWorld -= num;
                if (MiniModel.Instance.refreshChatWorld <= 0)
                {
                    MiniModel.Instance.refreshChatWorld = TIME_REFRESH_WORLD;
                    Game.GetInstance().session.GetDataWorldChat(MiniModel.Instance.chatWorldLastReqTime);
                }
            }
        }
        // Send cooldowns are clamped to 0 once they run out.
        if (m_QuickWorld > 0)
        {
            long num2 = Timer.calculatingTimePass(m_QuickWorld.timeNow);
            if (num2 > 0L)
            {
                m_QuickWorld -= num2;
                if (m_QuickWorld <= 0)
                {
                    m_QuickWorld = 0L;
                }
            }
        }
        if (MiniModel.Instance.refreshChatAdmin > 0)
        {
            long num3 = Timer.calculatingTimePass(MiniModel.Instance.refreshChatAdmin.timeNow);
            if (num3 > 0L)
            {
                MiniModel.Instance.refreshChatAdmin -= num3;
                if (MiniModel.Instance.refreshChatAdmin <= 0)
                {
                    MiniModel.Instance.refreshChatAdmin = TIME_REFRESH_ADMIN;
                    Game.GetInstance().session.chatAdminList();
                }
            }
        }
        // Clan polling runs only while the player belongs to a clan.
        if (UserModel.getInstance().clan.clanId > 0 && MiniModel.Instance.refreshChatClan > 0)
        {
            long num4 = Timer.calculatingTimePass(MiniModel.Instance.refreshChatClan.timeNow);
            if (num4 > 0L)
            {
                MiniModel.Instance.refreshChatClan -= num4;
                if (MiniModel.Instance.refreshChatClan <= 0)
                {
                    MiniModel.Instance.refreshChatClan = TIME_REFRESH_CLAN;
                    Game.GetInstance().session.ClanChatList(MiniModel.Instance.chatClanLastReqTime);
                }
            }
        }
        if (m_QuickClan > 0)
        {
            long num5 = Timer.calculatingTimePass(m_QuickClan.timeNow);
            if (num5 > 0L)
            {
                m_QuickClan -= num5;
                if (m_QuickClan <= 0)
                {
                    m_QuickClan = 0L;
                }
            }
        }
        // The LOA count is refreshed every frame while the world tab is current.
        if (m_CurrentTab == 0)
        {
            m_TxtLoa.text = numberLoa + string.Empty;
        }
    }
}
