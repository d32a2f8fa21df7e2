/*
 * Shows the info popup of one map gate. InitPopup wires the tab buttons and row binder, then sets
 * the title, the reward panels and the slide-in. SetDataRankTopClan and SetDataRankTopPerson then
 * load the ranking lists and store the player's own standing in the shared model. TabOnClick
 * switches the list, labels and description between clan and personal ranks. JoinGate asks the
 * session to join the gate, confirming first when the player already holds another room, and the
 * join reply stores the room and its timers before loading the room scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupInfoGateController : GameStateListener {
    public const int TAB_RANK_CLAN = 0;
    public const int TAB_RANK_PERSONAL = 1;
    private int tabCurr;
    public Text title;
    public Text descr;
    public Transform panelReward;
    public Transform panelRewardVIP;
    public Transform tabGroup;
    public GameObject content;
    public VerticalPoolGroup layoutRank;
    public Text labelXH;
    public Text labelScore;
    public Text xh_txt;
    public Text score_txt;
    private int idRoom;
    private string msgChange;

    /// <summary>
    /// Boxed RankTopWarClanModel rows that are handed to layoutRank.setAdapter.
    /// </summary>
    private List<object> lstRankClan = new List<object>();
    private List<object> lstRankPerson = new List<object>();

    private void TabOnClick(object obj)
    {
        // obj is the tab id boxed by the CallFunc set up in InitPopup; the matching TabButton is
        // highlighted and the others are dimmed.
        tabCurr = (int)obj;
        foreach (Transform child in tabGroup)
        {
            TabButton tabBtn = child.GetComponent<TabButton>();
            if (tabBtn.id == tabCurr)
            {
                tabBtn.TabShowImage();
            }
            else
            {
                tabBtn.TabHideImage(0);
            }
        }
        switch (tabCurr)
        {
            // The own-rank texts come from the shared model, so they show whatever the last
            // SetData call stored.
            case TAB_RANK_CLAN:
                layoutRank.setAdapter(lstRankClan, true);
                labelXH.text = "XH bang hội:";
                xh_txt.text = UserModel.getInstance().warClan.rankClanMe.stt + "";
                score_txt.text = UserModel.getInstance().warClan.rankClanMe.score + "";
                descr.text = "* Clan chiếm được lãnh địa, tất cả thành viên sẽ nhận được quà chiếm lĩnh. Ngoài ra còn có 3 phần quà VIP, bang chủ sẽ quyết định chia cho 3 thành viên.";
                break;
            case TAB_RANK_PERSONAL:
                layoutRank.setAdapter(lstRankPerson, true);
                labelXH.text = "XH của tôi:";
                xh_txt.text = UserModel.getInstance().warClan.rankMe.stt + "";
                score_txt.text = UserModel.getInstance().warClan.rankMe.score + "";
                descr.text = "* Top 3 cá nhân trong lãnh địa sẽ được thêm phần thưởng. Phần thưởng sẽ trả vào hòm thư khi kết thúc sự kiện.";
                break;
        }
    }

    public void InitPopup(int roomId,string nameRoom, string nameClan, List<RewardModel> lstReward, List<RewardModel> lstRewardVIP, string msg)
    {
        msgChange = msg;
        // Handlers are reassigned on every open, which replaces any earlier handler instead of
        // adding to it.
        foreach (Transform child in tabGroup)
        {
            TabButton tabBtn = child.GetComponent<TabButton>();
            tabBtn.onClick = new CallFunc(TabOnClick, tabBtn.id);
        }
        // Each pooled row is bound by casting its data to RankTopWarClanModel and passing it to
        // ItemRankWarController.Intit.
        layoutRank.howToUseCellData(delegate (GameObject go, object data) 
        {
            ItemRankWarController item = go.GetComponent<ItemRankWarController>();
            RankTopWarClanModel model = (RankTopWarClanModel)data;
            item.Intit(model);
        });

        title.text = nameRoom;
        // The gate name is copied into the shared war-clan model as well as into the title.
        UserModel.getInstance().warClan.nameRoom = nameRoom;
        idRoom = roomId;
        PopupGift.initPopupGift(lstReward, panelReward, 100f, 100f, false);
        PopupGift.initPopupGift(lstRewardVIP, panelRewardVIP, 100f, 100f, false);
        StartCoroutine(Util.PopupMove(content,Vector3.zero, true, null, 0.5f));
    }

    void Start () {     
    }
 
  void Update () {
         
  }

    public void SetDataRankTopClan(com.proto.ListCommonVector lstData)
    {
        // An empty reply leaves the previous list and own rank untouched and does not refresh the
        // tab.
        if (lstData.aVector.Count > 0)
        {
            lstRankClan.Clear();
            // Vector 0 is the own clan's standing and the rest are list rows, so 4 vectors give 3
            // rows.
            UserModel.getInstance().warClan.rankClanMe.score = (int)lstData.aVector[0].aNumber[0];
            UserModel.getInstance().warClan.rankClanMe.itemId = (int)lstData.aVector[0].aNumber[1];
            UserModel.getInstance().warClan.rankClanMe.stt = lstData.aVector[0].aString[0];
            UserModel.getInstance().warClan.rankClanMe.nameItem = lstData.aVector[0].aString[1];
            for(int i=1;i < lstData.aVector.Count; i++)
            {
                RankTopWarClanModel model = new RankTopWarClanModel();
                model.score = (int)lstData.aVector[i].aNumber[0];
                model.itemId = (int)lstData.aVector[i].aNumber[1];
                model.stt = lstData.aVector[i].aString[0];
                model.nameItem = lstData.aVector[i].aString[1];
                lstRankClan.Add(model);
            }
            // Switches to the clan tab so the new list and own rank are shown.
            TabOnClick(0);
        }
    }
    public void SetDataRankTopPerson(com.proto.ListCommonVector lstData)
    {
        if(lstData.aVector.Count > 0)
        {
            lstRankPerson.Clear();
            UserModel.getInstance().warClan.rankMe.score = (int)lstData.aVector[0].aNumber[0];
            UserModel.getInstance().warClan.rankMe.itemId = (int)lstData.aVector[0].aNumber[1];
            // The personal reply also carries a third number, which is stored as lien_thang for
            // the own entry only.
            UserModel.getInstance().warClan.rankMe.lien_thang = (int)lstData.aVector[0].aNumber[2];
            UserModel.getInstance().warClan.rankMe.stt = lstData.aVector[0].aString[0];
            UserModel.getInstance().warClan.rankMe.nameItem = lstData.aVector[0].aString[1];
            // Unlike the clan setter, this does not refresh the view; the list appears when the
            // personal tab is chosen.
            for(int i=1;i<lstData.aVector.Count;i++)
            {
                RankTopWarClanModel model = new RankTopWarClanModel();
                model.score = (int)lstData.aVector[i].aNumber[0];
                model.itemId = (int)lstData.aVector[i].aNumber[1];
                model.stt = lstData.aVector[i].aString[0];
                model.nameItem = lstData.aVector[i].aString[1];
                lstRankPerson.Add(model);
            }
        }
    }

    public void CloseClick()
    {
        // Slides the content 800 units down, then only hides the popup, so the map scene can reuse
        // it.
        StartCoroutine(Util.PopupMove(content, new Vector3(0,-800,0), false,new CallFunc(()=> 
        {
            Util.hide(gameObject);
        }), 0.5f));
    }
    public void JoinGate()
    {
        // With no room yet (id 0 or below), the join is sent directly without confirmation.
        if (UserModel.getInstance().warClan.myRoomId <= 0)
        {
            Game.GetInstance().session.JoinRoomWarClan(idRoom);
            return;
        }
        if (UserModel.getInstance().warClan.myRoomId == idRoom)
        {
            Game.GetInstance().session.JoinRoomWarClan(idRoom);
        }
        else if (UserModel.getInstance().warClan.myRoomId != idRoom)
        {
            // When the player is already in another room, msgChange (from the map's status reply)
            // is shown, and the join is sent only if the player accepts.
            Util.ShowConfirm(msgChange, new CallFunc(() => 
            {
                Game.GetInstance().session.JoinRoomWarClan(idRoom);
            }),null,"Đồng ý", "Hủy");
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == 221)
        {
            // On this reply the gate becomes the player's room, then the two timers are read and
            // the room scene loads.
            UserModel.getInstance().warClan.myRoomId = idRoom;
            com.proto.CommonVector res = K2Socket1.parse<com.proto.CommonVector>(data);
            UserModel.getInstance().warClan.timeWarClan = (TimeStruct)res.aNumber[0];
            UserModel.getInstance().warClan.timeWaitWarClan = (TimeStruct)res.aNumber[1];
            loadScene("RoomWarClanScene");
        }
    }
}
