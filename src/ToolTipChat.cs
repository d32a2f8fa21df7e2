/*
 * A tooltip on a chat name that offers add-friend and battle-invite buttons. initToolTip stores
 * the target user, chooses which buttons show from the active scene and friend status, and anchors
 * the tooltip child at the clicked clone. Each button click sends its session request and then
 * either hides that button or destroys the tooltip when no other button remains. Update destroys
 * the tooltip on any mouse press outside panelOutSide.
 */
using UnityEngine;

public class ToolTipChat : GameStateListener {
	public Transform toolTip;
	public GameObject panelOutSide;	// Panel bên ngoài
	public RectTransform rectContent;
	public  GameObject btn_Add;
	public  GameObject btn_Invite;

	long idUser;
	string name;



	public void initToolTip(GameObject clone, string name, long userID, bool isFriend = false){

		RectTransform rTrans = clone.GetComponent<RectTransform> ();
		
		ToolTipChild toolTipCom = toolTip.GetComponent<ToolTipChild> ();
		
		this.idUser = userID;
		this.name = name;


		// Outside a scene whose name contains RoomScene only adding is offered, so for a friend
		// there is nothing to show and the object is destroyed.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("RoomScene")) {
			if (isFriend) {
				Util.hide (btn_Add);
				Util.show (btn_Invite);
				rectContent.sizeDelta = new Vector2(80,80);
			}else {
				Util.show (btn_Add);
				Util.show (btn_Invite);
				rectContent.sizeDelta = new Vector2(80,80);
			}

			
		} else {
			if(!isFriend){
				Util.show (btn_Add);
				Util.hide (btn_Invite);
				rectContent.sizeDelta = new Vector2(80,80);
			}else{
				Destroy(gameObject); // xóa tooltip chat nếu đã kb
			}
			
		}

		// The vertical padding is half the clone's height; e.g. a height of 40 gives an offset of
		// 20.
		toolTipCom.padding = new Vector2 (0, rTrans.sizeDelta.y - (rTrans.sizeDelta.y / 2));
		toolTipCom.pivot = rTrans.pivot;
		toolTipCom.initPos (clone.transform.position);
		
	}


	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {

		if (panelOutSide) {

			// click bên ngoài panel ToolTip thì destroy()
			DestroyIfClickedOutside(panelOutSide);	
		}
	}

	public void AddFriendClick()
	{
		Game.GetInstance().session.requestFriend(name, idUser);
		if (btn_Invite.activeSelf) {
			Util.hide (btn_Add);
		} else {
			Destroy (gameObject);
		}

	}
	public void InviteBattleClick()
	{
		Game.GetInstance().session.inviteFriendBattle(idUser, name);
		if (btn_Add.activeSelf) {
			Util.hide (btn_Invite);
		} else {
			Destroy (gameObject);
		}
	}

	private void DestroyIfClickedOutside(GameObject panel)
	{

		if (Input.GetMouseButton(0) && panel.activeSelf &&  
		    !RectTransformUtility.RectangleContainsScreenPoint(
			panel.GetComponent<RectTransform>(),
			Input.mousePosition,
			Camera.main))
		{

			Destroy (gameObject);
		}
	}
}
