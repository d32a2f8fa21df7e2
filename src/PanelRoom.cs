/*
 * Drives the room screen shared by the team and boss rooms. Start sets up the UI, clears the team
 * list and asks the session for team status; ProcessKEvent applies the replies. Those replies
 * rebuild lstUser and the slot widgets, keep idUserMyTeam on the shared RoomModel, mark players
 * ready and queue chat messages. Each frame a non-host keeps sending ready requests until its own
 * ready event arrives, and a pending avatar change is drawn on the local player's slot. Being
 * removed, or closing when no PanelSearching exists, resets the room model and loads the game
 * select scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.proto;
using I2.Loc;

public class PanelRoom : GameStateListener
{
    [HideInInspector]
    protected List<ProtoUser> lstUser = new List<ProtoUser>();
    public List<GameObject> slot = new List<GameObject>();
    public Text labelRoom;

    /// <summary>
    /// Seconds counted by AutoReadyPlay toward its one-second send interval.
    /// </summary>
    protected float timeReady;

    /// <summary>
    /// Set when a ready event names the local player's slot; it stops Update and startGame from
    /// sending more ready requests.
    /// </summary>
    protected bool flagReady = false;

    /// <summary>
    /// Chat popup created on the first ChatClick and reused after that; it is destroyed whenever a
    /// member leaves.
    /// </summary>
    private GameObject chatPopup;
    // Use this for initialization
    void Start()
    {
        SetupUI();
        // Cleared before the team status request so the reply fills the team list from nothing.
        UserModel.getInstance().roomModel.idUserMyTeam.Clear();
        Game.GetInstance().session.getTeamStatus();

        if (UserModel.getInstance().roomModel != null)
        {
            labelRoom.text = UserModel.getInstance().roomModel.getTitle();
        }
        MiniModel.Instance.lstChatRoom.Clear();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Only non-host players ready themselves automatically; the host starts the match through
        // startGame.
        if (!UserModel.getInstance().roomModel.isHost())
        {
            if (!flagReady)
            {
                AutoReadyPlay();
            }
        }

        //refresh avatar
        if (UserModel.getInstance().updateAvatar)
        {
            // The flag is reset first so one change redraws the avatar once, and only on the slot
            // whose slotId is the local user.
            UserModel.getInstance().updateAvatar = false;
            for (int i = 0; i < slot.Count; i++)
            {
                if (slot[i].GetComponent<SlotRoomController>().slotId == UserModel.getInstance().userId)
                {
                    slot[i].GetComponent<SlotRoomController>().avatarUI.initAvatar(UserModel.getInstance().mAvatar.arrAvatar.ToArray());
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Places the user in the first slot whose avatar is inactive, which is an empty slot. In TEAM
    /// or BOSS mode the user also joins idUserMyTeam. The user is appended to lstUser even when
    /// every slot is taken.
    /// </summary>
    private void AddMemberRoom(ProtoUser UserInfo)
    {
        for (int i = 0; i < slot.Count; i++)
        {
            if (!slot[i].GetComponent<SlotRoomController>().avatarUI.gameObject.activeSelf)
            {
                if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM ||
                    UserModel.getInstance().roomModel.currTypePlay == RoomModel.BOSS)
                {
                    UserModel.getInstance().roomModel.idUserMyTeam.Add(UserInfo.id);
                }

                slot[i].GetComponent<SlotRoomController>().InitSlot(UserInfo);

                break;
            }
        }
        lstUser.Add(UserInfo);
    }
    int countMsg = 0;
    /// <summary>
    /// If the id is the local player, the room model is reset and the game select scene loads.
    /// Otherwise the user is dropped from lstUser and idUserMyTeam, and all slots are redrawn so
    /// the rest shift left. For example, with A, B and C and B leaving, slot 1 shows C and slot 2
    /// is hidden. Both paths clear the chat badge and destroy the popup.
    /// </summary>
    private void RemoveMemberRoom(int idUser)
    {
        if (UserModel.getInstance().userId == idUser)
        {
            UserModel.getInstance().roomModel.currTypePlay = -1;
            UserModel.getInstance().roomModel.idUserMyTeam.Clear();
            loadScene("GameSelectScene");
        }
        else
        {
            for (int index = 0; index < lstUser.Count; index++)
            {
                if ((int)lstUser[index].id == idUser)
                {
                    lstUser.RemoveAt(index);
                    break;
                }
            }

            for (int index = 0; index < UserModel.getInstance().roomModel.idUserMyTeam.Count; index++)
            {
                if ((int)UserModel.getInstance().roomModel.idUserMyTeam[index] == idUser)
                {
                    UserModel.getInstance().roomModel.idUserMyTeam.RemoveAt(index);
                    break;
                }
            }

            for (int i = 0; i < slot.Count; i++)
            {
                if (i < lstUser.Count)
                {
                    slot[i].GetComponent<SlotRoomController>().InitSlot(lstUser[i]);
                }
                else
                {
                    slot[i].GetComponent<SlotRoomController>().SlotNeedHide();
                }
            }
        }
        countMsg = 0;
        Util.hide(notifyChat);
        if (chatPopup)
        {
            GameObject.Destroy(chatPopup.gameObject);
        }
    }

    public GameObject notifyChat;

    public GameObject equipBtn;

    public void EquipClick()
    {
        PopupChooseEquip.ShowYourself();
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        // Base handling runs first; subclasses in turn call this method before their own events,
        // so slots and lstUser are already updated when they run.
        base.ProcessKEvent(eventId, data);
        if (eventId == 34)
        {
            ProtoTeamStatus obj = K2Socket1.parse<ProtoTeamStatus>(data);
            // A full team snapshot replaces the host, the play type and the member list, and then
            // every slot is redrawn.
            UserModel.getInstance().roomModel.idUserMyTeam.Clear();

            long hostId = obj.hostId;
            UserModel.getInstance().roomModel.hostId = hostId;
            UserModel.getInstance().roomModel.currTypePlay = obj.type;
            lstUser = obj.aUser;
            for (int i = 0; i < slot.Count; i++)
            {
                if (i < lstUser.Count)
                {
                    // The local user always joins idUserMyTeam; other players join only in TEAM or
                    // BOSS mode. Slots past the member count are hidden.
                    if (UserModel.getInstance().userId == lstUser[i].id)
                    {
                        UserModel.getInstance().roomModel.idUserMyTeam.Add(lstUser[i].id);
                    }
                    else
                    {
                        if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM ||
                            UserModel.getInstance().roomModel.currTypePlay == RoomModel.BOSS)
                        {
                            UserModel.getInstance().roomModel.idUserMyTeam.Add(lstUser[i].id);
                        }
                    }
                    slot[i].GetComponent<SlotRoomController>().InitSlot(lstUser[i]);
                }
                else
                {
                    slot[i].GetComponent<SlotRoomController>().SlotNeedHide();
                }
            }

        }
        else if (eventId == 37)
        {
            ProtoUser obj = K2Socket1.parse<ProtoUser>(data);
            AddMemberRoom(obj);
        }
        else if(eventId == 22)
        {
            CommonVector obj = K2Socket1.parse<CommonVector>(data);
            // aNumber[0] is the leaving user and aNumber[1] the new host id, which is stored
            // before the removal runs.
            UserModel.getInstance().roomModel.hostId = obj.aNumber[1];
            RemoveMemberRoom((int)obj.aNumber[0]);
        }
        else if (eventId == 32)
        {
            CommonVector obj = K2Socket1.parse<CommonVector>(data);
            int userId = (int)obj.aNumber[0];
            RemoveMemberRoom(userId);
        }
        else if (eventId == 12)
        {
            CommonVector obj = K2Socket1.parse<CommonVector>(data);
            // Acts only when aNumber[0] is the local user, which sends that player out of the
            // room.
            if (UserModel.getInstance().userId == (int)obj.aNumber[0])
            {
                RemoveMemberRoom(UserModel.getInstance().userId);
            }

        }
        else if (eventId == 42)
        {
            CommonVector obj = K2Socket1.parse<CommonVector>(data);
            // Only a value of 1 marks a player ready. The player is found by the username in
            // aString[0]. If that slot belongs to the local user, flagReady is set and the
            // automatic ready requests stop.
            if (obj.aNumber[0] == 1)
            {
                for (int index = 0; index < lstUser.Count && index < slot.Count; index++)
                {
                    if (lstUser[index].username.Equals(obj.aString[0]))
                    {
                        slot[index].GetComponent<SlotRoomController>().Ready();
                        if (UserModel.getInstance().userId == slot[index].GetComponent<SlotRoomController>().slotId)
                        {
                            flagReady = true;
                        }
                        break;
                    }
                }
            }
        }
        else if (eventId == 38)
        {
            CommonVector obj = K2Socket1.parse<CommonVector>(data);
            // aNumber holds the sender id and avatar, aString the name and the text; the message
            // is always stored in lstChatRoom.
            ChatModel chatData = new ChatModel();
            chatData.userId = obj.aNumber[0];
            chatData.avatarId = (int)obj.aNumber[1];
            chatData.name = obj.aString[0];
            chatData.message = obj.aString[1];
            chatData.timeCreated = Timer.CurrentTimeSeconds;
            MiniModel.Instance.lstChatRoom.Add(chatData);
            // An open popup refreshes in place. Otherwise badges appear: the room badge always,
            // and the sender's slot badge except in TEAM mode.
            if (chatPopup != null && chatPopup.activeSelf)
            {
                chatPopup.GetComponent<PopupChat>().setAdapter(false,true);
            }
            else
            {
                if (UserModel.getInstance().roomModel.currTypePlay != RoomModel.TEAM)
                {
                    foreach (GameObject slotItem in slot)
                    {
                        SlotRoomController item = slotItem.GetComponent<SlotRoomController>();
                        if (item.slotId == chatData.userId)
                        {
                            Util.show(item.notifyChat);
                            break;
                        }
                    }
                }
                Util.show(notifyChat);

            }
        }

    }

    public virtual void SetupUI()
    {
        // The equip button is shown only in TEAM mode; subclasses extend this setup after calling
        // it.
        if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM)
        {
            Util.show(equipBtn);
        }
        else
        {
            Util.hide(equipBtn);
        }
    }

    public void close()
    {
        PanelSearching controller = GameObject.FindObjectOfType<PanelSearching>();
        // While a PanelSearching object exists, close does nothing.
        if (controller == null)
        {
            Game.GetInstance().session.LeaveTeam();
            UserModel.getInstance().roomModel.currTypePlay = -1;
            UserModel.getInstance().roomModel.idUserMyTeam.Clear();
            // Boss mode returns to normal, so the next boss room opens on that tab.
            UserModel.getInstance().mMapBossStatus.currentMode = MapBossController.MAP_NORMAL;
            loadScene("GameSelectScene");
        }
    }

    public void showEquip()
    {
        Object popupEquip = Util.createPrefab("Prefabs/ShopScene/PopupEquip");
        GameObject popupQuit = Object.Instantiate(popupEquip) as GameObject;
        popupQuit.transform.SetParent(Util.CanvasPopupPanel);
    }

    public void ChatClick()
    {
        for (int i = 0; i < slot.Count; i++)
        {
            SlotRoomController item = slot[i].GetComponent<SlotRoomController>();
            Util.hide(item.notifyChat);
        }
        countMsg = 0;
        Util.hide(notifyChat);
        // Created on first use, then shown again and refilled with the same arguments.
        if (chatPopup == null)
        {
            chatPopup = PopupChat.showYourSelf(1, true);
        }
        else
        {
            Util.show(chatPopup);
            chatPopup.GetComponent<PopupChat>().fillData(1, true);
        }
    }

    public virtual void FriendClick()
    {
        // Only the host can open the friends list to invite players; others get a toast for two
        // seconds.
        if (UserModel.getInstance().roomModel.isHost())
        {
            Object popupFriends = Util.createPrefab("Prefabs/Common/FriendsPopup");
            GameObject popupFriendsPopup = Object.Instantiate(popupFriends) as GameObject;
            popupFriendsPopup.transform.SetParent(Util.CanvasPopupPanel);
            popupFriendsPopup.GetComponent<FriendController>().Init();
            popupFriendsPopup.GetComponent<FriendController>().HideTab(1);
        }
        else
        {
            string content = ScriptLocalization.Bankhongphaichuphong;

            Util.ShowToast(content, 2f);
        }
    }

    public void viewRankDetail()
    {
        PopupRankDetail.showYourSelf();
    }

    /// <summary>
    /// Asks for confirmation with the slot's user name and sends a kick for that slot's user id
    /// only when the player confirms.
    /// </summary>
    public void KickMember(int idSlot)
    {
        string content = ScriptLocalization.Banmuonduoi;
        string content1 = ScriptLocalization.Khoiphong;
        SlotRoomController script = slot[idSlot].GetComponent<SlotRoomController>();
        Util.ShowConfirm(content + script.nameUser.text + content1, new CallFunc(delegate {
            Game.GetInstance().session.KickMember(script.slotId);
        }), null,"Đồng ý","Hủy");
    }

    /// <summary>
    /// Runs each frame for a non-host that is not ready. Once a second has passed and the team list
    /// is non-empty, it sends a ready request and restarts the count. Requests repeat about every
    /// second until the ready event sets flagReady.
    /// </summary>
    void AutoReadyPlay()
    {
        timeReady += Time.deltaTime;
        if (timeReady >= 1 && !flagReady && UserModel.getInstance().roomModel.idUserMyTeam.Count > 0)
        {
            timeReady = 0;
            Game.GetInstance().session.teamReady();
        }
        else if (timeReady >= 1 && flagReady)
        {
            timeReady = -1000;
        }
    }

    /// <summary>
    /// The host starts a match search; a non-host that is not yet ready sends a ready request
    /// instead.
    /// </summary>
    public void startGame()
    {
        {
            if (UserModel.getInstance().roomModel.isHost())
            {
                Game.GetInstance().session.matchSearch(-1);
            }
            else if (!flagReady)
            {
                Game.GetInstance().session.teamReady();
            }
        }
    }
}
