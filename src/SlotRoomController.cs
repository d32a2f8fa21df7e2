/*
 * One player slot in a room. InitSlot fills it from a server user, initArenaMe fills it from the
 * local user, and SlotNeedHide returns it to the empty "add" state. Ready and readyPlay record
 * readiness, and Update hides the chat bubble after it has been shown for 8 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class SlotRoomController : MonoBehaviour
{
	public GameObject addBtn;
	public GameObject ready;
	public Text nameUser;
	public Text level_txt;
	public GameObject notifyChat;
	/// <summary>
	/// -1 means no player is in the slot.
	/// </summary>
	public long slotId = -1;
	public bool readyPlay = false;
	public GameObject icon_Master;
	public Image rankIcon;
	public CanvasAvatarUI avatarUI;
	float timeShownotifyChat = 0;

	public void InitSlot(com.proto.ProtoUser data)
	{
		slotId = data.id;
		Util.hide (addBtn);
		Util.show (nameUser.transform.parent.gameObject);
		nameUser.text = data.name;
		// Writes the clamp back into data, so a level of 0 or less shows as 1.
		if (data.lvl <= 0)
			data.lvl = 1;
		level_txt.text = data.lvl.ToString();
		if (data.rank > 0) {
			Util.show(rankIcon.gameObject);
			rankIcon.sprite = Util.createSpriteRank((int)data.rank);
		}
		else
		{
			Util.hide(rankIcon.gameObject);
		}
		// The master icon marks the host's slot; when the local user is the host, that slot also
		// counts as ready without calling Ready.
		if (UserModel.getInstance ().roomModel.isHost ()) {
			if (slotId == UserModel.getInstance().roomModel.hostId){
				Util.show (icon_Master);
				readyPlay = true;
			}
			else
				Util.hide (icon_Master);
		} else {
			if (slotId == UserModel.getInstance().roomModel.hostId)
				Util.show (icon_Master);
			else
				Util.hide (icon_Master);
		}
		// With an empty avatar list the avatar's visibility is left as it was.
		if (data.avatar.Count > 0) {
			Util.show (avatarUI.gameObject);
			avatarUI.initAvatar(data.avatar.ToArray());
		}

	}

	public void initArenaMe()
	{
		// Fixed id 1 for the local player's arena slot.
		slotId = 1;
		Util.hide (addBtn);
		Util.show (nameUser.transform.parent.gameObject);
		nameUser.text = UserModel.getInstance().userName;
		level_txt.text = UserModel.getInstance ().mLevel.currLevel.ToString();
		if (UserModel.getInstance ().getRank() > 0) {
			Util.show(rankIcon.gameObject);
			rankIcon.sprite = Util.createSpriteRank((int)UserModel.getInstance().getRank());
		}
		else
		{
			Util.hide(rankIcon.gameObject);
		}
		if (UserModel.getInstance().mAvatar.arrAvatar.Count > 0) {
			Util.show (avatarUI.gameObject);
			avatarUI.initAvatar(UserModel.getInstance().mAvatar.arrAvatar.ToArray());
		}
	}

	void FillData()
	{
	}

	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// The timer counts only while the bubble is visible and resets whenever it is hidden, so
		// each showing gets a full 8 seconds.
		if (notifyChat.activeSelf) {
			timeShownotifyChat += Time.deltaTime;
			if (timeShownotifyChat >= 8) {
				timeShownotifyChat = 0;
				Util.hide(notifyChat);
			}
		} else {
			timeShownotifyChat = 0;		
		}
	}

	/// <summary>
	/// Shows the add button and hides everything InitSlot can show, clearing readiness too.
	/// </summary>
	public void SlotNeedHide()
	{
		Util.show (addBtn);
		Util.hide (nameUser.transform.parent.gameObject);
		Util.hide (avatarUI.gameObject);
		Util.hide (rankIcon.gameObject);
		Util.hide (icon_Master);
		readyPlay = false;
		Util.hide (ready);
	}

	public void Ready ()
	{
		Util.show (ready);
		readyPlay = true;
	}
}
