/*
 * Shows another player's profile in a sliding popup and drives the friend, gift, marriage,
 * clan-invite and report actions on it. InitData asks the session for the player's history. A
 * ProtoUser arriving in event 121 goes to SetData, which caches it in infoUser and sets every
 * label and button, so the click handlers need that reply to have arrived. Once RelationshipClick
 * has set isShowInfoCouple, later 121 replies fill the relationship panel instead. Events 119 and
 * 99 redraw from the cached infoUser.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using com.proto;
using I2.Loc;

public class InfoPlayerCommonController : GameStateListener
{
	public Text screenName;
	public Text userId;
	public Text labelVip;
	public Text labelLevel;
	public Text labelExp;
	public Text labelTrophy;
	public Text labelRankName;
	public Text labelNameClan;
	public Text labelPointIntimate;
	public Text labelTitlePoint;
    public Image processLevel;
    public Image iconRank;
    public Image iconAvatar;
	public CanvasAvatarUI mPlayerControl;
	public Text countWinTeam;
	public GameObject content;
	public GameObject AddFriendBtn;
	public GameObject InviteJoinClanBtn;
	public GameObject relationshipPanel;
	public GameObject relationshipBtn;
	public GameObject marriesBtn;
	public GameObject lyHonBtn;
	public GameObject giveAGiftPanel;
	public GameObject rankPanel;
	/// <summary>
	/// Last profile passed to SetData; the button handlers read its id, name and avatar from it.
	/// </summary>
	private ProtoUser infoUser;
	private long idCouple;
	/// <summary>
	/// Once true, every later event 121 fills the relationship panel instead of the main profile.
	/// </summary>
	private bool isShowInfoCouple;
	[SerializeField] private GameObject m_GoReport;
	[SerializeField] private Text m_TxtWinCons;
	private List<string> m_Options;

	/// <summary>
	/// needReport toggles the report button; options are kept and handed to PopupReport when
	/// reporting.
	/// </summary>
	public void InitData (int idUser, bool needReport = false, List<string> options = null) {
        Game.GetInstance().session.GetHistoryPlayer(idUser);
		StartCoroutine(Util.PopupMove(content, new Vector3(0f, -10f), true));

		if (needReport) {
			Util.show(m_GoReport);
		}
		else {
			Util.hide(m_GoReport);
		}

		m_Options = options;
	}

	private void SetData(ProtoUser data)
	{
		infoUser = data;
        iconAvatar.sprite = Util.createUserAvatar(data.avatar[PlayerAvatar.USER_AVATAR]);

		screenName.text = data.name;
		labelLevel.text = string.Empty + data.lvl;
		// Below the level cap the bar is exp over the experience needed for the next level, e.g.
		// exp 300 against 1000 gives fill 0.3 and "300/1000"; at the cap it is full with the
		// localized max-level text.
		if(data.lvl < BombConstant.LEVEL_USER_MAX){
            processLevel.fillAmount = (float)data.exp / (float)BombConstant.ExpUserUpLevel (data.lvl + 1);
			labelExp.text = data.exp + "/" + BombConstant.ExpUserUpLevel(data.lvl + 1);
		} else {
			processLevel.fillAmount = 1;
			string CapDoMax = ScriptLocalization.Capdomax;
			labelExp.text= CapDoMax;
		}
		labelTrophy.text = " "+data.trophy;
		labelVip.text = "VIP" + data.infor[0];

        if (LocalizationManager.CurrentLanguage == "Vietnamese") {//Chỉ hiện thị tên clan đội ở server tiếng việt.
			Util.show (labelNameClan.transform.parent.gameObject);
			if(string.IsNullOrEmpty(data.clanName)){
				string ChuaThamGiaNhom = ScriptLocalization.Chuathamgia;
				labelNameClan.text = ChuaThamGiaNhom;			
			}else {
				labelNameClan.text = Util.SpilitString (data.clanName, 17);	
			}
		}else{
			Util.hide (labelNameClan.transform.parent.gameObject);
		}
		// Rank 0 or 1 shows the localized unranked text, but the icon below is still built from
		// the raw rank.
		if(data.rank>1){
			labelRankName.text = ""+Util.getRankName((int)data.rank);
		}else {
			string ChuaDuocXepHang = ScriptLocalization.Chuacohang;
			labelRankName.text = ChuaDuocXepHang;
		}

		iconRank.sprite = Util.createSpriteRank ((int)data.rank, false);

		mPlayerControl.initAvatar(data.avatar.ToArray());
		int winTeam = data.winRate[0];
		int loseTeam = data.winRate[1];
		countWinTeam.text = winTeam.ToString();
		userId.text = "ID: "+data.id;
		// Non-friends get only the add-friend button. Friends get the gift panel, intimacy points,
		// and the relationship button when a partner id exists. Their marry or divorce button
		// follows sttRelationship; values other than 0 and 1 leave both buttons and the title
		// unchanged.
		if(UserModel.getInstance().friendUser.GetFiendById(data.id) == null){
			Util.show(AddFriendBtn);
			Util.hide(giveAGiftPanel);
		} else {
			Util.hide(AddFriendBtn);
			Util.show(giveAGiftPanel);
			idCouple = UserModel.getInstance().friendUser.GetFiendById(data.id).idCouple;

			FriendModel ItFriend = UserModel.getInstance().friendUser.GetFiendById(data.id);

			labelPointIntimate.text = ItFriend.pointIntimate + "";

			if(idCouple <=0)
			{
				Util.hide(relationshipBtn);
			}else if(idCouple > 0){
				Util.show(relationshipBtn);
			}

			if(ItFriend.sttRelationship==0){
				Util.show(marriesBtn);
				Util.hide(lyHonBtn);
				string DThanMat = ScriptLocalization.Diemthanthien;
				labelTitlePoint.text = DThanMat;
			}else if(ItFriend.sttRelationship==1) {
				Util.hide(marriesBtn);
				Util.show(lyHonBtn);
				string DCapDoi = ScriptLocalization.Diemcapdoi;
				labelTitlePoint.text = DCapDoi;
			}
		}

        // The invite button is only touched in this case; otherwise it keeps its previous state.
        if (LocalizationManager.CurrentLanguage == "Vietnamese" && string.IsNullOrEmpty (data.clanName) && UserModel.getInstance ().friendUser.GetFiendById(data.id) != null) {//Nếu user nằm trong danh sách bạn bè và tên clan của nó là rỗng.
			if (UserModel.getInstance ().clan.clanId > 0) {
                if (UserModel.getInstance().clan.position == 3 || UserModel.getInstance().clan.position == 2) {//Nếu mình là chủ tịch hoặc phó chủ tịch
					Util.show(InviteJoinClanBtn);
				} else {
					Util.hide(InviteJoinClanBtn);
				}
			} else {
				Util.hide(InviteJoinClanBtn);
			}
		}

		m_TxtWinCons.text = data.infor [2] + "";
	}


	void Start () {

	}
	
	void Update () {
	
	}

	//Button event
	public void AddFriendOnClick() {
		// The button hides at once without waiting for a reply; the confirmation toast comes with
		// event 81.
		Game.GetInstance().session.requestFriend(infoUser.name, infoUser.id);
		Util.hide(AddFriendBtn);
	}

	public void CloseOnCLick() {
		StartCoroutine(Util.PopupMove(content,new Vector3(0f, -800f,0f),false, new CallFunc(()=>{
			Destroy(gameObject);
		})));
	}

	public void reportClick()
	{
		PopupReport.showYourself(infoUser.avatar[PlayerAvatar.USER_AVATAR], infoUser.name, infoUser.id, m_Options);
	}

	public void viewRankDetail() {
		PopupRankDetail.showYourSelf();
	}

	public void InviteJoinCLan() {
		Game.GetInstance ().session.InviteJointClan (infoUser.id);
	}

	/// <summary>
	/// The first click only sends the request, and the panel opens when the reply arrives; later
	/// clicks swap the relationship and rank panels without asking again.
	/// </summary>
	public void RelationshipClick()
	{
		//Nếu chưa hiển thị info couple thì get, khác thì show hoặc hide
		if(!isShowInfoCouple)
		{
			Game.GetInstance().session.GetHistoryPlayer((int)idCouple);
			isShowInfoCouple = true;
		}else
		{
			if (relationshipPanel.activeSelf)
			{
				Util.hide(relationshipPanel);
				Util.show(rankPanel);
			}else
			{				
				Util.show(relationshipPanel);
				Util.hide(rankPanel);
			}
		}
	}

	public void GiveAGiftClick()
	{
		// The gift popup reports the new intimacy total, which the callback writes straight to the
		// label.
		PopupGiveAGift.ShowYourSelf(infoUser.id, GiveSuccessCallback);
	}

	void GiveSuccessCallback(int pointIntimate)
	{
		labelPointIntimate.text = pointIntimate + "";
	}

	public void MarriesClick()
	{
		// Marriage needs at least 20000 intimacy points: 19999 shows the notice, 20000 opens
		// PopupMarries. Status 1 asks for confirmation before telling the session to divorce.
		FriendModel ItFriend = UserModel.getInstance().friendUser.GetFiendById(infoUser.id);
        if (ItFriend.sttRelationship == 0)
		{
			Debug.Log("Kết hôn");

			if (ItFriend.pointIntimate < 20000)
			{
                string DTMatDat = ScriptLocalization.Diemthanmatdat + " " + 20000 + ScriptLocalization.Moicothekethon;
				Util.ShowNotify(DTMatDat);
			}else
			{
				PopupMarries.ShowYourself(infoUser.id);
			}
		}else if (ItFriend.sttRelationship == 1)
		{
			Debug.Log("Ly hôn");
			string DMuonLyHonVoi = ScriptLocalization.Banmuonlyhonvoi;
			Util.ShowConfirm(DMuonLyHonVoi +ItFriend.name + "?", new CallFunc(() => {
                Game.GetInstance().session.Divorce(infoUser.id);
				}), null, "Đồng ý", "Hủy");
		}
	}

	public override void ProcessKEvent (int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);
		if(eventId == 121) {
			ProtoUser pu = K2Socket1.parse<ProtoUser>(data);
			if(!isShowInfoCouple)
			{
				SetData(pu);
			}else
			{
				Util.show(relationshipPanel);
				relationshipPanel.GetComponent<InfoCoupleController>().SetInfo(pu);
			}
		} else if(eventId == 81) {
			string LoiMoiKetBan = ScriptLocalization.Loimoiketbanduocguitoi;
			Util.ShowToast(LoiMoiKetBan + Util.StringColor(infoUser.name, "green")+"!", 2.0f);
		} else if(eventId == 119 || eventId == 99) {
			// Redraws from the cached profile; SetData re-reads the friend list, so the buttons
			// follow changes to it.
			SetData (infoUser);
		}
	}
}
