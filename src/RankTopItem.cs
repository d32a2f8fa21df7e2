/*
 * Fills one leaderboard row for a player from a RankUserData and reports taps on other players
 * through onItemClickCallback, using the stored user id.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankTopItem : MonoBehaviour {

	[SerializeField] private Text m_TxtSTT;
	[SerializeField] private Text m_TxtName;
	[SerializeField] private Text m_TxtNum;
	[SerializeField] private Image m_ImgBgrItem;
	[SerializeField] private Image m_ImgBgrSTT;
	[SerializeField] private Image m_ImgRank;
	[SerializeField] private Image m_ImgAvt;
	[SerializeField] private Image m_ImgIconNum;
	[SerializeField] private Sprite[] m_SprItem;
	[SerializeField] private Sprite[] m_SprSTT;
	public RankTopItemDelegate onItemClickCallback;
	public delegate void RankTopItemDelegate(long userId);
	private long userId;

	public void fillData(int columnId, int stt, RankUserData data){
		userId = data.userId;

		// A non-positive stt marks a player outside the listed top: -50 shows as "50+", while 7
		// shows as "7".
		if (stt > 0) {
			m_TxtSTT.text = stt + string.Empty;
		}else{
			m_TxtSTT.text = (stt * -1) + "+";
		}
		// Positions 1 to 3 get the three m_SprSTT sprites. Any other position keeps the old sprite
		// but makes it transparent, so a reused cell needs its alpha set back to 1 here first.
		m_ImgBgrSTT.color = new Color (1, 1, 1, 1);
		switch (stt) {
		case 1:
			m_ImgBgrSTT.sprite = m_SprSTT[0];
			break;
		case 2:
			m_ImgBgrSTT.sprite = m_SprSTT[1];
			break;
		case 3:
			m_ImgBgrSTT.sprite = m_SprSTT[2];
			break;
		default:
			m_ImgBgrSTT.color = new Color (1, 1, 1, 0);
			break;
		}


		if (data.userId == UserModel.getInstance().userId) {
			m_ImgBgrItem.sprite = m_SprItem[1];
		}else{
			m_ImgBgrItem.sprite = m_SprItem[0];
		}

		m_TxtName.text = data.name;

		if (data.rank != 0) {
			Util.show(m_ImgRank.gameObject);
			m_ImgRank.sprite = Util.createSpriteRank((int)data.rank, true);
		}else{
			Util.hide(m_ImgRank.gameObject);
		}

		// With fewer than six avatar entries the image is left as it was, so a reused cell may
		// keep an earlier avatar.
		if (data.avatar.arrAvatar.Count >= 6) {
			m_ImgAvt.sprite = Util.createUserAvatar(data.avatar.getAvatarId (PlayerAvatar.USER_AVATAR));
		}

		// The icon is hidden by default and is shown only for the trophy and discovery columns.
		Util.hide (m_ImgIconNum.gameObject);
		m_TxtNum.text = data.number + string.Empty;
		if (columnId == RankTopScript.USER_TROPHY) {
			Util.show (m_ImgIconNum.gameObject);
			m_ImgIconNum.sprite = Util.createSprite ("Images/Common/Icon/trophy");
		}else if (columnId == RankTopScript.USER_DISCOVERY) {
			Util.show (m_ImgIconNum.gameObject);
			m_ImgIconNum.sprite = Util.createSprite ("Images/Common/Icon/icon_star");
		}
	}

	public void onClick(){
		// Taps on the viewer's own row do nothing.
		if (userId == UserModel.getInstance().userId) {
			return;
		}
		if(onItemClickCallback != null) {
			onItemClickCallback(userId);
		}
	}
}
