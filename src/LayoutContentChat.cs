/*
 * Polls the room chat every frame and mirrors the last one or two messages into its first two
 * child lines. This happens only while the room is in TEAM or BOSS play mode; in other modes the
 * lines are left as they are. Each line shows a light blue name prefix and a white message.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutContentChat : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Polling runs in Update, so new chat entries show on the next frame.
		ShowContentChatRoom();
	}

	void ShowContentChatRoom()
	{

		// The layout needs at least two children, since child 1 is used and hidden here.
		if (UserModel.getInstance ().roomModel.currTypePlay == RoomModel.TEAM || UserModel.getInstance().roomModel.currTypePlay == RoomModel.BOSS) {
			if (MiniModel.Instance.lstChatRoom.Count > 0) {
				if(MiniModel.Instance.lstChatRoom.Count == 1)
				{
					string name1 = MiniModel.Instance.lstChatRoom [MiniModel.Instance.lstChatRoom.Count - 1].name + ": ";
					// The message budget is 35 minus the prefix length; for the prefix "Ann: " (5
					// characters) that leaves 30.
					string content = Util.SpilitString(MiniModel.Instance.lstChatRoom [MiniModel.Instance.lstChatRoom.Count - 1].message, 35-name1.Length);
					transform.GetChild(0).GetComponentInChildren <Text> ().text = Util.StringColor(name1, "#5FCBFE") + Util.StringColor(content, "#FFFFFF");
					Util.show(transform.GetChild(0).gameObject);
				}
				else if(MiniModel.Instance.lstChatRoom.Count > 1)
				{
					// With two or more messages, the older of the last two goes to child 0 and the
					// newest to child 1.
					string name1 = MiniModel.Instance.lstChatRoom [MiniModel.Instance.lstChatRoom.Count - 2].name + ": ";
					string content1 = Util.SpilitString(MiniModel.Instance.lstChatRoom [MiniModel.Instance.lstChatRoom.Count - 2].message, 35-name1.Length);
					transform.GetChild(0).GetComponentInChildren <Text> ().text = Util.StringColor(name1, "#5FCBFE") + Util.StringColor(content1, "#FFFFFF");
					Util.show(transform.GetChild(0).gameObject);
					string name2 = MiniModel.Instance.lstChatRoom [MiniModel.Instance.lstChatRoom.Count - 1].name + ": ";
					string content2 = Util.SpilitString(MiniModel.Instance.lstChatRoom [MiniModel.Instance.lstChatRoom.Count - 1].message, 35-name2.Length);
					transform.GetChild(1).GetComponentInChildren <Text> ().text = Util.StringColor(name2, "#5FCBFE") + Util.StringColor(content2, "#FFFFFF");
					Util.show(transform.GetChild(1).gameObject);
				}
			} else {
				// With no messages, both lines are hidden.
				Util.hide(transform.GetChild(0).gameObject);
				Util.hide(transform.GetChild(1).gameObject);
			}
		}
	}
}
