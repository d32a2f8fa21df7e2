/*
 * Fills a results board from a user list: entry i goes to the child named "Slot" + (i + 1), so i =
 * 0 fills "Slot1", while entry 30 goes to the king slot, hiding the cup and showing vodich.
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupHistoryArena : MonoBehaviour
{
	public GameObject content;
	public GameObject cup;
	public SlotRoomController king; 
	public GameObject vodich;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void close()
	{
		gameObject.SetActive(false);
	}

	public void initData(ProtoListUser lstUser)
	{
	
		for (int i = 0; i < lstUser.aUser.Count; i++)
		{
			int avatarId = lstUser.aUser[i].avatar[PlayerAvatar.USER_AVATAR]; 
			string name = lstUser.aUser[i].name;
			int gender = (int)lstUser.aUser[i].gem;
			if (i == 30)
			{
				cup.SetActive(false);
				king.InitSlot(lstUser.aUser[i]);
				
				vodich.SetActive(true);
				continue;
			}
			
			Transform obj = content.transform.FindChild("Slot" + (i + 1));
			Image characterImage = obj.GetComponentInChildren<Image>();
			GameObject charecterImage =((GameObject)characterImage.transform.FindChild("x").gameObject);
			// A negative avatar id keeps the slot's existing sprite; the name is always written.
			if (avatarId >= 0)
			{
				obj.GetComponentInChildren<Image>().sprite = Util.createUserAvatar(avatarId);
			}
			obj.GetComponentInChildren<Text>().text = string.Empty + name;
			charecterImage.SetActive(false);
			// The "x" marker under the slot image is shown for every gem value except 1.
			if(gender == 1)
			{ 
				charecterImage.SetActive(false);
			}
			else
			{
				charecterImage.SetActive(true);
				
			}
			
		}
	}
}
