/*
 * Shows a short profile popup for another player from a ProtoUser: name, avatar, rank, win rate
 * and an add-friend button shown only for non-friends. fillData must run first because addFriend
 * and onReport read the stored user. The content scales in on open and scales out before
 * destruction.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;
public class ToolTipUserFewInfo : BaseToolTip
{
	[SerializeField]
	private CanvasAvatarUI m_CanvasAvatarUI;

	[SerializeField]
	private Text m_TxtName;

	[SerializeField]
	private Text m_TxtRank;

	[SerializeField]
	private Text m_TxtWin;

	[SerializeField]
	private Text m_TxtClan;

	[SerializeField]
	private Image m_ImgAvatar;

	[SerializeField]
	private Image m_ImgRank;

	[SerializeField]
	private GameObject m_GoContent;

	[SerializeField]
	private GameObject m_GoAddFriend;

	private com.proto.ProtoUser m_ProtoUser;

	/// <summary>
	/// Shows a two-second toast with the player's name in green, then hides the button so it cannot
	/// be pressed again in this popup.
	/// </summary>
	public void addFriend()
	{
		string text = ScriptLocalization.Loimoiketbanduocguitoi;
		Util.ShowToast(text + Util.StringColor(m_ProtoUser.name, "green") + "!", 2f);
		Util.hide(m_GoAddFriend);
	}

	public void onReport()
	{
		// Passes the USER_AVATAR entry of the avatar list, name and id to the report popup with
		// OPTIONS_1.
		PopupReport.showYourself(m_ProtoUser.avatar[PlayerAvatar.USER_AVATAR], m_ProtoUser.name, m_ProtoUser.id, PopupReport.OPTIONS_1);
	}

	public void fillData(global::com.proto.ProtoUser proto)
	{
		// Scale starts at zero so PopupScale grows the content in to full size.
		m_GoContent.transform.localScale = Vector3.zero;
		StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one));
		m_ProtoUser = proto;
		m_TxtName.text = proto.name;
		m_ImgAvatar.sprite = Util.createUserAvatar(proto.avatar[PlayerAvatar.USER_AVATAR]);
		string strNoneClan = ScriptLocalization.Chuacohang;
		// A rank above 1 shows its rank name; rank 0 or 1 shows the Chuacohang label instead. The
		// rank sprite is set in every case.
		m_TxtRank.text = ((proto.rank > 1) ? Util.getRankName((int)proto.rank) : strNoneClan);
		m_ImgRank.sprite = Util.createSpriteRank((int)proto.rank);
		// Only the first winRate entry is displayed.
		m_TxtWin.text = proto.winRate[0] + string.Empty;
		m_TxtClan.text = string.Empty;
		// The clan row is cleared and its parent hidden, so no clan information appears.
		Util.hide(m_TxtClan.transform.parent.gameObject);
		m_CanvasAvatarUI.initAvatar(proto.avatar.ToArray());
		// The add-friend button appears only when GetFiendById finds no friend with this id.
		if (UserModel.getInstance().friendUser.GetFiendById(proto.id) == null)
		{
			Util.show(m_GoAddFriend);
		}
		else
		{
			Util.hide(m_GoAddFriend);
		}
	}

	public override void onClose()
	{
		StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		})));
	}

	public static void showYourSelf(global::com.proto.ProtoUser proto)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Util.createPrefab("Prefabs/ToolTip/ToolTipUserFewInfo")) as GameObject;
		gameObject.transform.SetParent(Util.CanvasPopupPanel);
		gameObject.GetComponent<ToolTipUserFewInfo>().fillData(proto);
	}
}
