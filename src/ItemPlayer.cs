/*
 * Fills one row of a player list with name, gold, exp and a level icon, and offers an add-friend
 * button in TEAM or SOLO rooms. initData stores the id and name, which AddFriend later sends as a
 * friend request through the session before hiding the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPlayer : MonoBehaviour {

	public Text labelName;
	public Text labelGold;
	public Text labelExp;
	public Image iconLevel;
	public Image imgBgr;
	public GameObject addFriend_Btn;
	/// <summary>
	/// Starts false, and initData only ever sets it to true.
	/// </summary>
	private bool isFriend;

	private	int idUser;
	private string nameUser;

	void Start () {
		
	}
	
	void Update () {
	
	}

	public void initData(int id, string name, int gold, int exp, int level){
		idUser = id;
		nameUser = name;

		if (id == UserModel.getInstance ().userId) {
			// The local user's own row gets a different background sprite.
			imgBgr.sprite = Util.createSprite ("Images/Common/round_rect_9");
		}
		labelName.text = string.Empty + name;
		labelGold.text = string.Empty + gold;
		labelExp.text = string.Empty + exp;

		// The level number is used directly as the sprite path under Images/Level.
		iconLevel.sprite = Util.createSprite ("Images/Level/" + level);

		if (UserModel.getInstance ().roomModel.currTypePlay == RoomModel.TEAM || 
			UserModel.getInstance ().roomModel.currTypePlay == RoomModel.SOLO) {
			
			// Only list 0 of lstFriends is checked. An empty list leaves isFriend false for other
			// users, so the button is shown.
			if (idUser == UserModel.getInstance ().userId) {
				isFriend = true;
			}
			for (int i = 0; i < UserModel.getInstance ().friendUser.lstFriends[0].Count; i++) {
				if (UserModel.getInstance ().friendUser.lstFriends [0] [i].idUser == idUser) {
					isFriend = true;
					break;
				}
			}
			if (!isFriend) {
				Util.show (addFriend_Btn);
			}
		}

	}

	public void AddFriend(){
		Game.GetInstance ().session.requestFriend (nameUser, idUser);

		Util.hide (addFriend_Btn);
	}
}
