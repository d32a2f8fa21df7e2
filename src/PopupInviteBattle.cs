/*
 * Lists the player's friends or search results so that a battle invite or friend request can be
 * sent from each row. Awake builds a vertical FriendPool that points back to this popup, and Start
 * asks the server for all friends and slides the panel in. EVENT_GET_ALL_FRIEND shows UserModel's
 * first friend list. EVENT_FIND_FRIEND rebuilds lstFriends from the search result and shows that
 * list instead. Row buttons call InviteBattle and RequestAddFriendOnClick with the row's id and
 * name.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



public class PopupInviteBattle : GameStateListener
{
    public Transform scrollRectFriend;
    public Transform layoutRectFriend;

    public GameObject content;

    public InputField nameFind;

    /// <summary>
    /// Holds only the last search result; the full friend list is read from UserModel.
    /// </summary>
    System.Collections.Generic.List<FriendModel> lstFriends = new System.Collections.Generic.List<FriendModel>();
    private FriendPool poolFriend;

    private Boolean reset = true;

    /// <summary>
    /// Both arguments arrive boxed from CallFunc; id must be a boxed long, which SetItemData
    /// supplies from data.idUser.
    /// </summary>
    public void InviteBattle(object id, object nameUser)
    {
        Debug.Log("Invite Attack");
        Game.GetInstance().session.inviteFriendBattle((long)id, nameUser.ToString());
    }

    public void RequestAddFriendOnClick(object itemid)
    {
        Debug.Log("Add request friend id= " + itemid);

        // Looks the id up only in the last search result, so a row whose user is not in that
        // result sends no request.
        for (int i = 0; i < lstFriends.Count; i++)
        {
            if (lstFriends[i].idUser == (long)itemid)
            {
                Game.GetInstance().session.requestFriend(lstFriends[i].name,lstFriends[i].idUser);
                break;
            }
        }
    }


    /// <summary>
    /// Vertical list of 120-unit rows spaced 5 units apart, each bound to one FriendModel.
    /// </summary>
    public class FriendPool : PoolingHorVer<FriendModel>
    {
        public PopupInviteBattle controller;

        public override float GetItemSize()
        {
            return 120;
        }

        public override float GetSpacing()
        {
            return 5;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/RoomScene/ItemFriendInvite";
        }

        public override void SetItemData(GameObject go, FriendModel data)
        {
            ItemFriendInvite itemFri = go.GetComponent<ItemFriendInvite>();
            itemFri.InitItem(data);
            itemFri.inviteClick = new CallFunc(controller.InviteBattle, data.idUser,data.name);
            itemFri.addFriend = new CallFunc(controller.RequestAddFriendOnClick, data.idUser);
        }
    }

    public override void Awake()
    {
        base.Awake();
        if (poolFriend == null)
        {
            poolFriend = new FriendPool();
            poolFriend.InitPool(scrollRectFriend, layoutRectFriend, poolFriend.VERTICAL);
            poolFriend.controller = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        Game.GetInstance().session.getAllFriend();
        StartCoroutine(PopupShow());
    }

    // Update is called once per frame
    void Update()
    {
        if (string.IsNullOrEmpty(nameFind.text) && reset == false)
        {
            reset = true;
        }

        // Return runs the same search as the find button, but only when the field has text.
        if (Input.GetKeyDown(KeyCode.Return)){
           if (nameFind.text.Length > 0)
               FindFriendClick();
        }
    }
    public void FindFriendClick()
    {
        reset = false;
        Game.GetInstance().session.findFriend("" + nameFind.text, -1);
    }

    private IEnumerator PopupShow()
    {
        // The tiny wait delays the slide-in by at least one frame.
        yield return new WaitForSeconds(0.001f);
        Util.MoveGameObject(content, new Vector3(27, -11, 0), 0.5f, GoEaseType.BackEaseOut);
    }

    private IEnumerator PopupHide()
    {
        Util.MoveGameObject(content, new Vector3(27, -800, 0), 0.5f, GoEaseType.BackEaseIn);
        // The wait matches the 0.5-second slide, so the object is destroyed only after the panel
        // has moved away.
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    public void CloseClick()
    {
        StartCoroutine(PopupHide());
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == k2gs.KEvent.EVENT_GET_ALL_FRIEND)
        {
            poolFriend.SetListData(UserModel.getInstance().friendUser.lstFriends[0]);
        }
        else if (eventId == k2gs.KEvent.EVENT_FIND_FRIEND)
        {
            lstFriends.Clear();

			com.proto.ProtoListUser s = parse<com.proto.ProtoListUser>(data);
			for (int i = 0; i < s.aUser.Count; i++)
			{
				FriendModel info = new FriendModel();
				info.level  = s.aUser[i].lvl;
				info.idUser = s.aUser[i].id;

				// An online value of 1 means online; any other value is passed to
				// Timer.getTimeDisplay as the offline time.
				if (s.aUser[i].online == 1)
				{
					info.status = "Online";
				}
				else
				{
					info.status = "Offline for " + Timer.getTimeDisplay(s.aUser[i].online);
				}


                // isFriend is set when the result's id appears in the first friend list.
                foreach (FriendModel t in UserModel.getInstance().friendUser.lstFriends[0])
                {
                    if (info.idUser == t.idUser)
                    {
                        info.isFriend = true;
                        break;
                    }
                }
				info.name = s.aUser[i].name;

                lstFriends.Add(info);
			}
			poolFriend.SetListData(lstFriends);
        }
    }
}
