/*
 * Fills one friend row in a list and handles its buttons. InitItem sets the level icon, shows the
 * invite or add button by friendship, and picks one of two alternating layouts from the row's
 * sibling index. Clicking a row reveals its button panel and hides the panels of every sibling
 * row, so only one row shows its buttons at a time. The invite, add and delete buttons run
 * optional CallFunc callbacks set from outside; only invite closes the panel afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemFriendInvite : MonoBehaviour
{
	public GameObject style_1;
	public GameObject style_2;
	public GameObject buttonPanel;
	public GameObject inviteBtn;
	public GameObject addBtn;
	public Text nameFriend_1;
	public Text status_1;
	public Text nameFriend_2;
	public Text status_2;
	public CallFunc inviteClick;
	public CallFunc addFriend;
	public CallFunc deleteFriend;
	public Image level;
	private int itemId;
	private long userId;

	public void InitItem(FriendModel datas)
	{
		// The button panel starts hidden until the row is clicked.
		hideItem();
		// A level of 0 is raised to 1 before the sprite path is built, so the path becomes
		// Images/Level/1.
		if(datas.level <= 0)
		{
			datas.level ++;
		}
		level.sprite = Util.createSprite("Images/Level/"+ datas.level);
		if(datas.isFriend)
		{
			Util.show(inviteBtn);
			Util.hide(addBtn);
		}
		else if(!datas.isFriend)
		{
			Util.hide(inviteBtn);
			Util.show(addBtn);
		}

		// Even ids use style 1 and odd ids style 2; itemId is the row's position in its parent.
		itemId = transform.GetSiblingIndex();
		if(itemId%2 == 0)
		{
			Util.show(style_1);
			Util.hide(style_2);
			nameFriend_1.text = datas.name;
			status_1.text = datas.status;
		}
		else
		{
			Util.show(style_2);
			Util.hide(style_1);
			nameFriend_2.text = datas.name;
			status_2.text = datas.status;
		}
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void showItem()
	{
		Util.show(buttonPanel);
	}

	public void hideItem()
	{
		Util.hide(buttonPanel);
	}

	public void ItemClick()
	{
		showItem();
		// Every sibling under the same parent must carry ItemFriendInvite, because GetComponent is
		// called on each one except this row.
		for (int i = 0; i < transform.parent.childCount; i++)
		{
			if(transform.parent.GetChild(i) != transform)
			{
				transform.parent.GetChild(i).GetComponent<ItemFriendInvite>().hideItem();
			}
		}
	}

	public void InviteOnClick()
	{
		if(inviteClick != null)
		{
			inviteClick.execute();
		}
		// The panel closes even when no invite callback is set.
		hideItem();
	}

	public void AddFriendClick()
	{
		if(addFriend != null)
		{
			addFriend.execute();
		}
	}

	public void DeleteClick()
	{
		if(deleteFriend != null)
		{
			deleteFriend.execute();
		}
	}
}
