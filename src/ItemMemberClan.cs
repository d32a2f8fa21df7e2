/*
 * Binds one MemberClanModel to a row of the clan member list, showing name, online status, rank
 * title, rank icon, avatar and muster count. A tap is forwarded to the onclick callback set by the
 * list's owner.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMemberClan : MonoBehaviour {

	public Image rank;
	public Image avatar;
	public Image bgrItem;
	public Text nameMember;
    public Text sttOnline ;
    public Text position;
    public Text diemdanh;
    public GameObject hideAvatar;

    public CallFunc onclick;
    


    public void InitItem(MemberClanModel data)
    {
		string txt0 = string.Empty;
		string txt1 = string.Empty;
		string txt2 = string.Empty;
		string txt3 = string.Empty;
		
		txt0 = I2.Loc.ScriptLocalization.Thanhvien;
		txt1 = I2.Loc.ScriptLocalization.Truonglao;
		txt2 = I2.Loc.ScriptLocalization.Bangpho;
		txt3 = I2.Loc.ScriptLocalization.Bangchu;

        // The name is passed through Util.SpilitString with a limit of 9.
        nameMember.text = Util.SpilitString(data.name,9);
		sttOnline.text = data.status;
        // Rank codes outside 0 to 3 leave the previous title in place, which on a reused pooled
        // row is the last member's.
        switch (data.position){
			case 0:
				position.text = txt0;
				break;
			case 3:
				position.text =txt3;
				break;
			case 2:
				position.text = txt2;
				break;
			case 1:
				position.text = txt1;
				break;
		}

        // An online value of exactly 1 hides the overlay; any other value covers the avatar with
        // it.
        if(data.online == 1){
            Util.hide(hideAvatar);

        }
        else{
            Util.show(hideAvatar);
        }

        rank.sprite = Util.createSpriteRank((int) data.rank,true);
        avatar.sprite = Util.createUserAvatar(data.avatar.getAvatarId(PlayerAvatar.USER_AVATAR));

        diemdanh.text = data.numbMuster + "";

        // The background image is optional; when present the viewer's own row gets a different
        // sprite from everyone else's.
        if (bgrItem){
            if (data.idUser == UserModel.getInstance().userId)
            {

                bgrItem.sprite = Util.createSprite("Images/Common/Background/bgr_content_11");
            }
            else
            {

                bgrItem.sprite = Util.createSprite("Images/Common/Button/btn_type3_2");

            }
        }

    }

	/// <summary>
	/// onclick is set by MemberClanController with the member data bound in, so the row itself
	/// needs no reference to its model.
	/// </summary>
	public void ItemClick()
	{
		if(onclick != null)
		{
			onclick.execute();
		}
		
	}
	

	void Start () {
	
	}
	

	void Update () {
	
	}
}
