/*
 * Shows one clan chat row, picking a background sprite and text color from the message type. Join
 * requests (type 5) reveal the action controls when the local clan rules allow answering.
 * AcceptOrReject then sends the answer for the user id stored by fillData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClanChat : MonoBehaviour {

	[SerializeField]
	Sprite[] m_SprContent;
	[SerializeField]
	Image m_ImgContent;
	[SerializeField]
	Text m_TxtChat;
	[SerializeField]
	GameObject m_GoAction;

	public long m_UserId;
	
	public void fillData(long userId, int msgType, string message)	{
		m_UserId = userId;
		// Hidden on every fill so only type 5 can show it.
		Util.hide (m_GoAction);
		m_TxtChat.text = message;
		// Types outside 1–5 keep the previous sprite.
		switch (msgType) {
			case 1:
			case 3:
				m_ImgContent.sprite = m_SprContent[0];
				break;
			case 2:
			case 4:
				m_TxtChat.text = Util.StringColor(message, "#f45151");
				m_ImgContent.sprite = m_SprContent[1];
				break;
			case 5:
				m_ImgContent.sprite = m_SprContent[2];
				if(UserModel.getInstance().clan.CanAcceptOrRejectRequestJoin){
					Util.show (m_GoAction);
				}
				break;
		}
	}

	public void AcceptOrReject(int type){
		Debug.Log ("Accept or reject: "+MiniModel.Instance.chatClanLastReqTime+"|"+m_UserId+"|"+type);
		// The request time comes from the shared MiniModel, not from this row.
		Game.GetInstance().session.AnswerRequestJoinClan (MiniModel.Instance.chatClanLastReqTime, m_UserId, type);
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
