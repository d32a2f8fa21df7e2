/*
 * Runs the popup for players outside a clan, with tabs for suggested clans, creating a clan,
 * searching and the clan ranking. Tab switches request suggestion or ranking data from the session
 * only when the cached list is empty. The server replies arrive in ProcessKEvent, which fills the
 * caches and binds the pooled lists. Joining or creating a clan ends with a CLAN_INFO reply that
 * writes the viewer's clan into UserModel and loads the clan scene. Start must run first, since it
 * sets up the cell binders and tab callbacks before any data comes in.
 */
using UnityEngine;
using System.Collections.Generic;
using com.proto;
using UnityEngine.UI;

public class PopupClanCreateController : GameStateListener
{
    private const int TAB_SUGGEST = 0;
    private const int TAB_CREATE_CLAN = 1;
    private const int TAB_FIND = 2;
    private const int TAB_RANK_TOP = 3;

    private const int SEARCH_NAME = 0;
    private const int SEARCH_ID = 1;
    public VerticalPoolGroup poolClanSuggest;
    public VerticalPoolGroup poolClanFind;
    public VerticalPoolGroup poolRankClan;

    public Transform tabGroup;

    /// <summary>
    /// Indexed by tab child position, so the panels must be in the same order as the tab buttons
    /// under tabGroup.
    /// </summary>
    public GameObject[] panels;

    public InputField nameFind;
    public Dropdown selectTypeSearch;
    public Text costCreateClan;


    private int typeSearch = SEARCH_NAME;

    public InputField nameClan;
    public InputField slogan;
    public Image iconClan;
    public GameObject content;

    private int currTab;
    /// <summary>
    /// Flag id sent with CreateClan; starts at 1 and changes only through the flag picker callback.
    /// </summary>
    private int currIdFlag = 1;

    /// <summary>
    /// Cached replies, kept across tab switches so returning to a tab rebinds them without asking
    /// the server again.
    /// </summary>
    private List<object> listRankTop = new List<object>();
    private List<object> listClanSuggest = new List<object>();

    [SerializeField]
    private RankTitleScript m_RankTitle;

    public void TabOnclick(object id)
    {
        currTab = (int)id;
        for (int i = 0; i < tabGroup.childCount; i++)
        {

            TabButton tab = tabGroup.GetChild(i).GetComponent<TabButton>();
            if (tab.id == currTab)
            {
                tab.TabShowImage();
                Util.show(panels[i]);
            }
            else
            {
                tab.TabHideImage(0);
                Util.hide(panels[i]);
            }
        }
        // An empty cache triggers a server request whose reply fills the list in ProcessKEvent;
        // otherwise the cached list is shown at once.
        switch (currTab)
        {
            case TAB_SUGGEST:
                if (listClanSuggest.Count <= 0)
                    Game.GetInstance().session.ClanSuggestion();
                else
                    poolClanSuggest.setAdapter(listClanSuggest, true);


                break;
            case TAB_CREATE_CLAN:

                break;
            case TAB_FIND:

                break;
            case TAB_RANK_TOP:
                string txtRankTurn = I2.Loc.ScriptLocalization.Hang;
                string txtNameClan = I2.Loc.ScriptLocalization.Bang;
                string txtLevelClan = I2.Loc.ScriptLocalization.Capdo;

                // The ranking header shows rank, clan name and level, matching the CLAN_LEVEL
                // column that the CLAN_TOP handler sets on every row.
                m_RankTitle.fillData(new string[] { txtRankTurn, txtNameClan, txtLevelClan });

                if (listRankTop.Count <= 0)
                    Game.GetInstance().session.GetClanTop(0);
                else
                    poolRankClan.setAdapter(listRankTop, true);
                break;

        }
    }

    void Start()
    {
        // Suggested and searched clans share one row type; each row's join callback carries that
        // clan's id into JoinClan.
        poolClanSuggest.howToUseCellData(delegate (GameObject go, object data)
        {
            ClanItemFindController item = go.GetComponent<ClanItemFindController>();
            UserClanModel info = (UserClanModel)data;
            item.joinCB = new CallFunc(JoinClan, info.clanId);
            item.Init(info);
        });
        poolClanFind.howToUseCellData(delegate (GameObject go, object data)
        {
            ClanItemFindController item = go.GetComponent<ClanItemFindController>();
            UserClanModel info = (UserClanModel)data;
            item.joinCB = new CallFunc(JoinClan, info.clanId);
            item.Init(info);
        });
        poolRankClan.howToUseCellData(delegate (GameObject go, object data)
        {

            ItemRankTopClan item = go.GetComponent<ItemRankTopClan>();
            RankStruct rk = (RankStruct)data;
            item.fillData(rk.columnId, rk.stt, (ProtoClan)rk.data);


        });

        // Tab labels are set from localized texts by tab id, and each tab's click is routed to
        // TabOnclick with its own id.
        for (int i = 0; i < tabGroup.childCount; i++)
        {

            TabButton tab = tabGroup.GetChild(i).GetComponent<TabButton>();
            if (tab.id == TAB_SUGGEST)
            {
                tab.nameLable = I2.Loc.ScriptLocalization.goiy;

            }else if (tab.id == TAB_CREATE_CLAN) {
                tab.nameLable = I2.Loc.ScriptLocalization.thanhlap;

            }
            else if (tab.id == TAB_FIND)
            {
                tab.nameLable = I2.Loc.ScriptLocalization.timkiem;

            }
            else if (tab.id == TAB_RANK_TOP)
            {
                tab.nameLable = I2.Loc.ScriptLocalization.Title_Xephang;

            }

            tab.onClick = new CallFunc(TabOnclick, tab.id);
        }

        costCreateClan.text = BombConstant.COST_GEM_CREATE_CLAN.ToString();
        TabOnclick(currTab);
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true, null, 0.5f));
    }

    void Update()
    {

    }


    /// <summary>
    /// Requests suggestions again even when the cache is filled; the reply replaces the cached
    /// list.
    /// </summary>
    public void RefreshClick() {
        Game.GetInstance().session.ClanSuggestion();
    }


    /// <summary>
    /// The flag picker reports the chosen id back through ChangeFlagClan, which updates both
    /// currIdFlag and the preview icon.
    /// </summary>
    public void SelectIconClanClick() {
        Object popup = Util.createPrefab("Prefabs/ClanScene/PopupGuildFlag");
        GameObject go = (GameObject)Instantiate(popup);
        go.transform.parent = Util.CanvasPopupPanel;
        go.GetComponent<PopupGuildFlagClan>().changflagCB = ChangeFlagClan;
    }

    public void ChangeFlagClan(int id) {
        currIdFlag = id;
        iconClan.sprite = Util.createIconClan(id);
    }

    public void JoinClan(object data)
    {
        int id = (int)data;
        Game.GetInstance().session.JoinClan(id);
    }


    /// <summary>
    /// Checks run in order: name, slogan, then gems; the first failure shows its toast and nothing
    /// is sent.
    /// </summary>
    public void CreateClanClick()
    {
        string txt1 = string.Empty;
        string txt2 = string.Empty;
        string txt3 = string.Empty;

        txt1 = I2.Loc.ScriptLocalization.Banchuanhaptenbang;
        txt2 = I2.Loc.ScriptLocalization.Banchuanhapkhauhieubang;
        txt3 = I2.Loc.ScriptLocalization.Bankhongdukimcuonglapbang;

        if (nameClan.text.Length <= 0) {
            Util.ShowToast(txt1, 2);
            return;
        }
        if (slogan.text.Length <= 0){
            Util.ShowToast(txt2, 2);
            return;
        }

        // The request goes out only when the viewer holds at least COST_GEM_CREATE_CLAN gems.
        if (UserModel.getInstance().getGem() >= BombConstant.COST_GEM_CREATE_CLAN)
        {
            Game.GetInstance().session.CreateClan(nameClan.text, slogan.text, currIdFlag);
        }
        else {
            Util.ShowToast(txt3, 2);
            return;
        }
    }

    /// <summary>
    /// A name search sends the text with id -1; an id search sends an empty name with the parsed
    /// number. Text that isn't an integer, e.g. "abc", only shows a toast.
    /// </summary>
    public void SearchClanClick() {
        string txt1 = I2.Loc.ScriptLocalization.Bannhapkitulaso;
        string txt2 = I2.Loc.ScriptLocalization.Banchuanhapthongtintimkiem;
        if (nameFind.text.Length > 0){
            if (typeSearch == SEARCH_NAME) {
                Game.GetInstance().session.ClanSearch(nameFind.text + "", -1);
            }

            else if (typeSearch == SEARCH_ID) {
                int id;
                if (int.TryParse(nameFind.text, out id)) {
                    Game.GetInstance().session.ClanSearch(string.Empty, id);
                }
                else {
                    Util.ShowToast(txt1, 2);
                    return;
                }
            }
        }
        else {
            Util.ShowToast(txt2, 2);
        }
    }

    public void CloseClick() {

        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(() => {
            Destroy(this.gameObject);
        }), 0.5f));
    }


    /// <summary>
    /// Switches the search mode and the input's placeholder text; dropdown values other than 0 and
    /// 1 change nothing.
    /// </summary>
    public void DropDownEvent()
    {
        string txt2 = I2.Loc.ScriptLocalization.Nhaptentimkiem;
        string txt3 = I2.Loc.ScriptLocalization.NhapIDtimkiem;

        switch (selectTypeSearch.value)
        {
            case 0:
            ((Text)nameFind.placeholder.GetComponent<Text>()).text = txt2;
                typeSearch = SEARCH_NAME;
                break;
            case 1:
            ((Text)nameFind.placeholder.GetComponent<Text>()).text = txt3;
                typeSearch = SEARCH_ID;
                break;
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == K2MessageCodeDefine.GET_WALLET_MONEY)
        {
            // The first number in the reply becomes the viewer's gem count.
            CommonVector res = K2Socket1.parse<CommonVector>(data);
            UserModel.getInstance().SetGem(res.aNumber[0]);
        }
        //join clan success
        else if (eventId == K2MessageCodeDefine.CLAN_INFO)
        {
            ProtoClan res = K2Socket1.parse<ProtoClan>(data);

            // Copies the clan reply into the viewer's own clan model before loading the clan
            // scene, which reads from it.
            UserModel.getInstance().clan.clanId = res.id;
            UserModel.getInstance().clan.expClan = res.exp;

            UserModel.getInstance().clan.levelClan = res.level;
            UserModel.getInstance().clan.nameClan = res.name;
            UserModel.getInstance().clan.sloganClan = res.slogan;
            UserModel.getInstance().clan.position = res.position;
            UserModel.getInstance().clan.idFlag = res.avatar;
            UserModel.getInstance().clan.SetDataRule(res.joinRule);

            loadScene("ClanScene");
        }
        else if (eventId == K2MessageCodeDefine.CLAN_FIND)
        {
            // A search returns one clan, wrapped in a one-item list so the find pool can show it.
            ProtoClan res = K2Socket1.parse<ProtoClan>(data);
            List<object> list = new List<object>();

            UserClanModel detailClan = new UserClanModel();
            detailClan.clanId = res.id;
            detailClan.expClan = res.exp;

            detailClan.levelClan = res.level;
            detailClan.nameClan = res.name;
            detailClan.sloganClan = res.slogan;
            detailClan.position = res.position;
            detailClan.idFlag = res.avatar;
            detailClan.numbMember = res.member;
            detailClan.SetDataRule(res.joinRule);
            list.Add(detailClan);
            poolClanFind.setAdapter(list, true);
        }
        //nhan ve danh sach thong top bang
        else if (eventId == K2MessageCodeDefine.CLAN_TOP)
        {
            ProtoListClan res = K2Socket1.parse<ProtoListClan>(data);

            // Rows are numbered from 1 in reply order, e.g. the first clan gets stt 1 and the
            // first medal sprite; every row shows the level column.
            listRankTop.Clear();
            for (int i = 0; i < res.aClan.Count; i++)
            {
                RankStruct rk = new RankStruct(i + 1, RankTopScript.CLAN_LEVEL, res.aClan[i]);
                listRankTop.Add(rk);
            }
            poolRankClan.setAdapter(listRankTop, true);
        }
        //nhan ve thong tin cac bang de xuat
        else if (eventId == K2MessageCodeDefine.CLAN_GOI_Y)
        {

            ProtoListClan res = K2Socket1.parse<ProtoListClan>(data);
            // The suggestion cache is rebuilt from scratch on each reply and then bound to the
            // suggestion pool.
            listClanSuggest.Clear();
            for (int i = 0; i < res.aClan.Count; i++)
            {
                UserClanModel detailClan = new UserClanModel();
                detailClan.clanId = res.aClan[i].id;
                detailClan.expClan = res.aClan[i].exp;

                detailClan.levelClan = res.aClan[i].level;
                detailClan.nameClan = res.aClan[i].name;
                detailClan.sloganClan = res.aClan[i].slogan;
                detailClan.position = res.aClan[i].position;
                detailClan.idFlag = res.aClan[i].avatar;
                detailClan.numbMember = res.aClan[i].member;
                detailClan.SetDataRule(res.aClan[i].joinRule);
                listClanSuggest.Add(detailClan);
            }
            poolClanSuggest.setAdapter(listClanSuggest, true);
        }


    }

}
