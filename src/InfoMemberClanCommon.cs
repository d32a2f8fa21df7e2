/*
 * Drives the popup that shows one clan member's profile and lets the viewer act on that member
 * according to their own clan rank. Init fills every label from a MemberClanModel, stores it in
 * info and then calls Permission, which decides which buttons and rank choices the viewer gets.
 * Changes made with the kick, save, give and add-friend buttons are sent as requests through the
 * game session. The model and UI only change when the matching server event arrives in
 * ProcessKEvent. currPosition holds the member's rank as last saved; it is compared against the
 * dropdown and read back when the rank-change reply comes in.
 */
using UnityEngine;
using UnityEngine.UI;


public class InfoMemberClanCommon : GameStateListener {

    /// <summary>
    /// Fixed rank labels that GetIdPosition compares against the dropdown option text; an option
    /// matching none of them maps to rank 0.
    /// </summary>
    private const string DATA_LEADER = "Bang chủ";
    private const string DATA_CO_LEADER = "Phó bang";
    private const string DATA_ELDER = "Trưởng lão";
    private const string DATA_MEMBER = "Thành viên";

    public Text screenName;
    public Text userId;
    public Text labelVip;
    public Text labelLevel;
    public Text labelExp;
    public Text labelTrophy;
    public Text labelCongHien;
    public Text labelMuster;
    public Text labelPosition;
    public Image processLevel;
    public Image iconAvatar;
    public CanvasAvatarUI mPlayerControl;
    public Dropdown positionMember;
    public GameObject content;
    public GameObject AddFriendBtn;
    public GameObject SaveBtn;
    public GameObject KickBtn;
    public GameObject GiveBtn;
    /// <summary>
    /// Rank code 0 to 3 that the member holds, or was last asked to hold by SaveClick; compared
    /// with the dropdown to decide whether Save is visible.
    /// </summary>
    private int currPosition;
    /// <summary>
    /// Member shown by this popup; set first in Init because Permission and every button handler
    /// read its idUser and name.
    /// </summary>
    private MemberClanModel info;

    public InfoMemberClanCommon() {
    }



    /// <summary>
    /// Must be called once before any button is used; it is also called again after a leadership
    /// handover so the buttons reflect the viewer's new rank.
    /// </summary>
    public void Init(MemberClanModel data)
    {
        info = data;
        iconAvatar.sprite = Util.createUserAvatar(data.avatar.arrAvatar[PlayerAvatar.USER_AVATAR]);
        screenName.text = data.name;
        labelLevel.text = string.Empty + data.level;
        // Below the level cap the bar is the share of experience needed for the next level, e.g.
        // exp 150 of 300 gives fillAmount 0.5 and "150/300"; at the cap the bar is full and a
        // localized text replaces the numbers.
        if (data.level < BombConstant.LEVEL_USER_MAX)
        {
            processLevel.fillAmount = (float)data.exp / (float)BombConstant.ExpUserUpLevel(data.level + 1);
            labelExp.text = data.exp + "/" + BombConstant.ExpUserUpLevel(data.level + 1);
        }
        else
        {
            processLevel.fillAmount = 1;
            string txt = I2.Loc.ScriptLocalization.Capdomax;

            labelExp.text = txt;
        }
        labelTrophy.text = " " + data.trophy;
        labelVip.text = "VIP " + data.VIP;
        mPlayerControl.initAvatar(data.avatar.arrAvatar.ToArray());
        userId.text = "ID: " + data.idUser;
        // Add-friend is offered only when the member is not already in the friend list and is not
        // the viewer.
        if (UserModel.getInstance().friendUser.GetFiendById(data.idUser, 0) == null && UserModel.getInstance().userId != data.idUser)
        {
			Util.show(AddFriendBtn);
        }
        else
        {
			Util.hide(AddFriendBtn);
        }

        // This visibility is provisional; Permission, called a few lines below, decides the Kick
        // button again using rank as well.
        if (UserModel.getInstance().userId != data.idUser)
        {
			Util.show(KickBtn);
        }
        else
        {
			Util.hide(KickBtn);
        }

        labelCongHien.text = "" + data.dedication;
        labelMuster.text = "" + data.numbMuster;
        labelPosition.text = GetNamePosition(data.position);
        currPosition = data.position;
        Permission(data.position);

        // Slides the content panel to the origin over 0.5 seconds; CloseOnCLick plays the reverse
        // move before destroying the popup.
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true, null, 0.5f));
    }

    /// <summary>
    /// Dropdown change handler: Save appears only while the chosen option maps to a rank other than
    /// currPosition, so re-selecting the current rank hides it again.
    /// </summary>
    public void DropDownEvent()
    {
        if (currPosition != GetIdPosition(positionMember.value))
        {
            Util.show(SaveBtn);
        }
        else
        {
            Util.hide(SaveBtn);
        }
    }

    /// <summary>
    /// Maps an option index to a rank code by the option's text rather than its position, e.g. an
    /// option reading DATA_ELDER or the localized elder title returns 1 wherever it sits in the list.
    /// </summary>
    public int GetIdPosition(int id)
    {
        switch (positionMember.options[id].text)
        {
            case DATA_LEADER:
                return 3;
            case DATA_CO_LEADER:
                return 2;
            case DATA_ELDER:
                return 1;
            case DATA_MEMBER:
                return 0;
            default:
                // Permission fills the options with the localized titles, member to leader
                return Mathf.Max(0, System.Array.IndexOf(new string[] { I2.Loc.ScriptLocalization.Thanhvien, I2.Loc.ScriptLocalization.Truonglao,
                    I2.Loc.ScriptLocalization.Bangpho, I2.Loc.ScriptLocalization.Bangchu }, positionMember.options[id].text));
        }
    }

    /// <summary>
    /// Any code other than 1, 2 or 3, including negatives, is shown as the plain member title.
    /// </summary>
    public string GetNamePosition(int id){
        switch (id)
        {
            case 3:
                return I2.Loc.ScriptLocalization.Bangchu;
            case 2:
                return I2.Loc.ScriptLocalization.Bangpho;
            case 1:
                return I2.Loc.ScriptLocalization.Truonglao;

            default:
                return I2.Loc.ScriptLocalization.Thanhvien;
        }
    }
    /// <summary>
    /// Larger rank codes are higher ranks, so the viewer can act only on members strictly below
    /// them. Elders and members can never kick or change ranks.
    /// </summary>
    public void Permission(int position){



        // Kick is hidden for equal or higher ranked targets, for the viewer's own entry and for
        // viewers ranked elder or member.
        if(position >= UserModel.getInstance().clan.position || UserModel.getInstance().userId == info.idUser || UserModel.getInstance().clan.position == CLAN_POSITION.ELDER || UserModel.getInstance().clan.position == CLAN_POSITION.MEMBER){
            Util.hide(KickBtn);
        }
        else{
            Util.show(KickBtn);
        }
        // Only the leader may hand out rewards, whatever the target's rank.
        if(UserModel.getInstance().clan.position == CLAN_POSITION.LEADER){
            Util.show(GiveBtn);
        }
        else{
            Util.hide(GiveBtn);
        }

        // tạo phần tử hiển thị dữ liệu cho cái dropdownlits
        positionMember.options.Clear();
        string txt0 = string.Empty;
        string txt1 = string.Empty;
        string txt2 = string.Empty;
        string txt3 = string.Empty;

        txt0 = I2.Loc.ScriptLocalization.Thanhvien;
        txt1 = I2.Loc.ScriptLocalization.Truonglao;
        txt2 = I2.Loc.ScriptLocalization.Bangpho;
        txt3 = I2.Loc.ScriptLocalization.Bangchu;
        // Options are added in order member, elder, co-leader, leader so an option's index equals
        // its rank code; the leader option is offered only when the viewer is leader. Assigning
        // value to the rank code therefore selects the member's current rank.
        switch(position){

            case CLAN_POSITION.LEADER:
                positionMember.options.Add(new Dropdown.OptionData(txt0));
                positionMember.options.Add(new Dropdown.OptionData(txt1));
                positionMember.options.Add(new Dropdown.OptionData(txt2));
                positionMember.options.Add(new Dropdown.OptionData(txt3));

                positionMember.value = CLAN_POSITION.LEADER;
                positionMember.captionText.text = txt3;

            break;
            case CLAN_POSITION.CO_LEADER:
                positionMember.options.Add(new Dropdown.OptionData(txt0));
                positionMember.options.Add(new Dropdown.OptionData(txt1));
                positionMember.options.Add(new Dropdown.OptionData(txt2));
                if(UserModel.getInstance().clan.position == CLAN_POSITION.LEADER){
                    positionMember.options.Add(new Dropdown.OptionData(txt3));
                }
                positionMember.value = CLAN_POSITION.CO_LEADER;
                positionMember.captionText.text = txt2;
            break;
            case CLAN_POSITION.ELDER:
                positionMember.options.Add(new Dropdown.OptionData(txt0));
                positionMember.options.Add(new Dropdown.OptionData(txt1));
                positionMember.options.Add(new Dropdown.OptionData(txt2));
                if (UserModel.getInstance().clan.position == CLAN_POSITION.LEADER)
                {
                    positionMember.options.Add(new Dropdown.OptionData(txt3));
                }
                positionMember.value = CLAN_POSITION.ELDER;
                positionMember.captionText.text = txt1;
            break;
            case CLAN_POSITION.MEMBER:
                positionMember.options.Add(new Dropdown.OptionData(txt0));
                positionMember.options.Add(new Dropdown.OptionData(txt1));
                positionMember.options.Add(new Dropdown.OptionData(txt2));
                if (UserModel.getInstance().clan.position == CLAN_POSITION.LEADER)
                {
                    positionMember.options.Add(new Dropdown.OptionData(txt3));
                }
                positionMember.value = CLAN_POSITION.MEMBER;
                positionMember.captionText.text = txt0;
            break;
        }

        // Same rank rule as the Kick button, minus the self check; when disabled the dropdown
        // still shows the current rank caption.
        if (position >= UserModel.getInstance().clan.position || UserModel.getInstance().clan.position == CLAN_POSITION.ELDER || UserModel.getInstance().clan.position == CLAN_POSITION.MEMBER)
        {
            positionMember.enabled = false;
        }
        else
        {
            positionMember.enabled = true;
        }


    }

	/// <summary>
	/// The button is hidden right away so the same request can't be sent twice; the confirmation
	/// toast comes later through ProcessKEvent.
	/// </summary>
	public void AddFriendOnClick()
	{
		Game.GetInstance().session.requestFriend(info.name,info.idUser);
        Util.hide(AddFriendBtn);
	}

    public void CloseOnCLick() {
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(() => {
			GameObject.Destroy(this.gameObject);
        }), 0.5f));
	}

    /// <summary>
    /// The message is the localized prefix, the member's name and the localized suffix; the kick
    /// request goes out only when the dialog's first button is pressed.
    /// </summary>
    public void KickClick()
	{
        string txt1 = I2.Loc.ScriptLocalization.Banmuonkich;
        string txt2 = I2.Loc.ScriptLocalization.Rakhoibang;

		string txt = txt1 + info.name + txt2;
		Util.ShowConfirm(txt,new CallFunc(()=>{
			Game.GetInstance().session.KickMemberClan(info.idUser);
		}),null,"Đồng ý","Hủy");

	}

	/// <summary>
	/// currPosition is updated before the reply so the CLAN_SET_POSITION handler writes the new
	/// rank into the model.
	/// </summary>
	public void SaveClick()
	{

        int pos = GetIdPosition(positionMember.value);
        currPosition = pos;
        Game.GetInstance().session.SetPositionClan(info.idUser, currPosition);
	}

    public void GiveClick() {
        PopupGiftWarClan.ShowYourSefl(PopupGiftWarClan.THIEN_TAI, info.idUser);
    }

    void Start () {
	
	}
	

	void Update () {
	
	}

    /// <summary>
    /// Handles server replies for the requests sent from this popup; each branch updates the shared
    /// UserModel clan data and then refreshes the member list owned by MemberClanController.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

		if(eventId ==  K2MessageCodeDefine.CLAN_SET_POSITION)
		{
			// A normal rank change only updates the target member's entry.
			if(currPosition != CLAN_POSITION.LEADER)
			{
				UserModel.getInstance().clan.GetMemberById(info.idUser).position = currPosition;
			}
			else
			{
                // Making someone leader also demotes the viewer to co-leader in both the member
                // list and the viewer's own clan rank. Init is then run again so Permission
                // recomputes the buttons for the lower rank.
                UserModel.getInstance().clan.GetMemberById(info.idUser).position = currPosition;
                UserModel.getInstance().clan.GetMemberById(UserModel.getInstance().userId).position = CLAN_POSITION.CO_LEADER;
                UserModel.getInstance().clan.position = CLAN_POSITION.CO_LEADER;
				
				Init(info);
			}

			// The member list lives on another screen object, found here by type; its pool is
			// rebound to the changed member data.
			FindObjectOfType<MemberClanController>().poolMember.setAdapter(UserModel.getInstance().clan.GetListMemberPool(),true);
			Util.hide(SaveBtn);
            string txt = I2.Loc.ScriptLocalization.Daluuthongtin;
			Util.ShowToast(txt,2);
		}
		else if(eventId == K2MessageCodeDefine.CLAN_REMOVE_MEMBER)
		{
			// The member is removed from the model and the clan scene is flagged to refresh before
			// the popup closes itself.
			UserModel.getInstance().clan.RemoveMember(info.idUser);
			FindObjectOfType<ClanSceneController>().updateInfo = true;
			FindObjectOfType<MemberClanController>().poolMember.setAdapter(UserModel.getInstance().clan.GetListMemberPool(),true);
			CloseOnCLick();
		}
        else if (eventId == 81)
        {
            string txt1 = I2.Loc.ScriptLocalization.Loimoiketbanduocguitoi;

            Util.ShowToast(txt1 + info.name + "!", 1.5f);
        }
    }
}
