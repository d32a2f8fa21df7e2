/*
 * Runs the war-room scene. Start wires the tab buttons and the list binders, seeds lastRequestTime
 * from the room's cached chat, and requests room data and chat. Update ticks the war and
 * matchmaking countdowns and repeats both requests every 60 seconds. Replies arrive through
 * ProcessKEvent: ranking replies store the player's own entries in UserModel, rebuild the row
 * lists and redraw the current tab through TabOnClick. Chat replies append to a per-room list kept
 * in UserModel, so the history outlives the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using com.proto;

public class RoomWarClanSceneController : GameStateListener 
{
	public VerticalPoolGroup layoutChat;
	public VerticalPoolGroup layoutRank;
	public Transform tabGroup;
	public GameObject content;
	public GameObject panel_chienbao;
	public GameObject search_war_btn;
	public Text nameGuild_txt;
	public Text timeCountdown_txt;
	public Text scoreWar_txt;
	public Text nameRoom;
	public Text lien_thang_txt;
	public Text numb_online_txt;
	public InputField inputChat;
	public ItemChatClanWarController m_PreItemChat;

	/// <summary>
	/// Time of the newest chat message seen, sent with every chat request and send; it stays 0 when
	/// the room has no cached messages.
	/// </summary>
	private long lastRequestTime;
	/// <summary>
	/// The rank lists hold only the other entries; the player's own entries are kept in UserModel.
	/// </summary>
	private List<System.Object> lstRankClan = new List<System.Object>();
	private List<System.Object> lstRankPerson = new List<System.Object>();
	/// <summary>
	/// These values are compared with TabButton.id in TabOnClick.
	/// </summary>
	public const int TAB_RANK_CLAN = 0;
	public const int TAB_RANK_PERSONAL = 1;
	public const int TAB_HISTORY = 2;

	private int tabCurr;
	/// <summary>
	/// Seconds left until the next poll of room data and chat.
	/// </summary>
	private float timeRefresh;

	/// <summary>
	/// obj is the boxed tab id from CallFunc. Besides highlighting the chosen tab and swapping the
	/// rank adapter, this is called again after each ranking reply to redraw the visible tab; the
	/// history tab leaves the rank list unchanged.
	/// </summary>
	void TabOnClick(System.Object obj)
	{
		tabCurr = (int)obj;
		
		foreach (Transform tab in tabGroup) 
		{
			TabButton tabBtn = tab.GetComponent<TabButton>();
			if(tabBtn.id == tabCurr)
			{
				tabBtn.TabShowImage();
			}
			else
			{
				tabBtn.TabHideImage(0);
			}
		}
		switch (tabCurr) 
		{
		case TAB_RANK_CLAN:
		{
			layoutRank.setAdapter(lstRankClan, true);
			break;
		}
		case TAB_RANK_PERSONAL:
		{
			layoutRank.setAdapter(lstRankPerson, true);
			break;
		}
		case TAB_HISTORY:
		{
			break;
		}
		default:
			break;
		}
		content.GetComponent<ContentMenuController>().Init(tabCurr);
	}
	void Start () 
	{
		foreach (Transform tab in tabGroup) 
		{
			TabButton tabBtn = tab.GetComponent<TabButton>();
				// Each callback carries its own button's id, so one handler serves every tab.
				tabBtn.onClick = new CallFunc(TabOnClick, tabBtn.id);
		}

		// Making sure the room's list exists lets the chat reply handler index it without a
		// missing-key failure.
		if(UserModel.getInstance().warClan.lstDataChat.ContainsKey(UserModel.getInstance().warClan.myRoomId))
		{
			int count = UserModel.getInstance().warClan.lstDataChat[UserModel.getInstance().warClan.myRoomId].Count;
			if(count > 0)
			{
				// The last stored message is the newest, because chat replies are appended oldest
				// first.
				ChatModel msgLast = (ChatModel)UserModel.getInstance().warClan.lstDataChat[UserModel.getInstance().warClan.myRoomId][count - 1];
				this.lastRequestTime = msgLast.timeCreated;
			}
		}
		else
		{
			UserModel.getInstance().warClan.lstDataChat.Add(UserModel.getInstance().warClan.myRoomId, new List<System.Object>());
		}

		layoutRank.howToUseCellData(delegate(GameObject go, object data) {
			ItemRankWarController item = go.GetComponent<ItemRankWarController>();
			RankTopWarClanModel model = (RankTopWarClanModel)data;
			item.Intit(model);
		});
		layoutChat.howToUseCellData (delegate(GameObject obj, System.Object data) {
			ItemChatClanWarController item = obj.GetComponent<ItemChatClanWarController>();
			item.fillData((ChatModel)data);
		});
		
		// Row height comes from filling the off-screen m_PreItemChat with that row's message and
		// reading its contentSize, so long messages get taller cells.
		layoutChat.howToUseCellSize (delegate(int index) {
			m_PreItemChat.fillData((ChatModel)layoutChat.getCellData(index));
			return m_PreItemChat.contentSize;		
		});
		Game.GetInstance ().session.GetDataInWarClanRoom (UserModel.getInstance().warClan.myRoomId);
		Game.GetInstance ().session.GetListChatWarClan (UserModel.getInstance().warClan.myRoomId, lastRequestTime);
		// Starts the 60-second poll; Update resets it to 60 after each firing, so polling never
		// stops.
		timeRefresh = 60;
	}

	void Update () 
	{
		// The remaining time is lowered only when calculatingTimePass reports elapsed time, so the
		// text is rewritten only when the value changes.
		if(UserModel.getInstance().warClan.timeWarClan > 0)
		{
			long k = Timer.calculatingTimePass(UserModel.getInstance().warClan.timeWarClan.timeNow);
			if(k > 0)
			{
				UserModel.getInstance().warClan.timeWarClan -= k;
				timeCountdown_txt.text = Timer.calculatingTimeDisplay(UserModel.getInstance().warClan.timeWarClan.time, "hh/mm/ss");	
			}
		}

		if(timeRefresh > 0)
		{
			timeRefresh -= Time.deltaTime;
			if(timeRefresh <= 0)
			{
				timeRefresh = 60;
				Game.GetInstance ().session.GetDataInWarClanRoom (UserModel.getInstance().warClan.myRoomId);
				Game.GetInstance ().session.GetListChatWarClan (UserModel.getInstance().warClan.myRoomId, lastRequestTime);
			}
		}

		// When the matchmaking wait reaches zero it is clamped to 0 and the button gets back its
		// fixed label.
		if(UserModel.getInstance().warClan.timeWaitWarClan > 0)
		{
			long k = Timer.calculatingTimePass(UserModel.getInstance().warClan.timeWaitWarClan.timeNow);
			if(k > 0)
			{
				UserModel.getInstance().warClan.timeWaitWarClan -= k;
				search_war_btn.GetComponentInChildren<Text>().text = Timer.calculatingTimeDisplay(UserModel.getInstance().warClan.timeWaitWarClan.time, "hh/mm/ss");
				if(UserModel.getInstance().warClan.timeWaitWarClan <= 0)
				{
					UserModel.getInstance().warClan.timeWaitWarClan = 0L;
					search_war_btn.GetComponentInChildren<Text>().text = "Tham Chiến";
				}
			}
		}	
	}

	/// <summary>
	/// Reads only from UserModel. It is called from SetDataRankTopPerson, so the score shows
	/// whatever rankClanMe holds at that moment. The room name is overwritten only when non-empty,
	/// otherwise the current label stays.
	/// </summary>
	void FillData()
	{
		nameGuild_txt.text = UserModel.getInstance().clan.nameClan;
		timeCountdown_txt.text = Timer.calculatingTimeDisplay(UserModel.getInstance().warClan.timeWarClan.time, "hh/mm/ss");
		scoreWar_txt.text = UserModel.getInstance().warClan.rankClanMe.score.ToString();
		lien_thang_txt.text = UserModel.getInstance().warClan.rankMe.lien_thang.ToString();
		numb_online_txt.text = UserModel.getInstance().warClan.numberOnline.ToString();
		if(!string.IsNullOrEmpty(UserModel.getInstance().warClan.nameRoom))
		{
			nameRoom.text = UserModel.getInstance().warClan.nameRoom;
		}
	}

	/// <summary>
	/// Only sends a request; MapWarClanScene is loaded only in the OUT_ROOM_WAR_CLAN case of
	/// ProcessKEvent.
	/// </summary>
	public void BackClick()
	{
		Game.GetInstance().session.GetStatusMapWarClan(UserModel.getInstance().warClan.currModeWarClan);
	}

	public void viewRankDetail()
	{
		PopupRankDetail.showYourSelf ();
	}

	public void ChatClick()
	{
		// lastRequestTime travels with the message, and empty input shows a toast instead of
		// sending.
		if(inputChat.text.Length > 0)
		{
		Game.GetInstance().session.ChatWarClan(UserModel.getInstance().warClan.myRoomId, inputChat.text, lastRequestTime);
		inputChat.text = string.Empty;
		}
		else
			Util.ShowToast("Hãy nhập nội dung.", 2f);
	}

	public void ShopClick()
	{
		
	}

	public void MatchBattleClick()
	{
		Game.GetInstance().session.MatchBattleWarClan(UserModel.getInstance().warClan.myRoomId);
	}

	public void CheerClick()
	{
		
	}

	/// <summary>
	/// Vector 0 is the player's own clan: aNumber[0] is the score, aNumber[1] the item id, and the
	/// strings are rank and name. It goes to rankClanMe, and the remaining vectors become rows. An
	/// empty reply keeps the previous rows.
	/// </summary>
	public void SetDataRankTopClan(ListCommonVector lstData)
	{
		if(lstData.aVector.Count > 0)
		{
			lstRankClan.Clear();
			UserModel.getInstance().warClan.rankClanMe.score = (int)lstData.aVector[0].aNumber[0];
			UserModel.getInstance().warClan.rankClanMe.itemId = (int)lstData.aVector[0].aNumber[1];
			UserModel.getInstance().warClan.rankClanMe.stt = lstData.aVector[0].aString[0];
			UserModel.getInstance().warClan.rankClanMe.nameItem = lstData.aVector[0].aString[1];
			for (int i = 1; i < lstData.aVector.Count; i++) 
			{
				RankTopWarClanModel model = new RankTopWarClanModel();
				model.score = (int)lstData.aVector[i].aNumber[0];
				model.itemId = (int)lstData.aVector[i].aNumber[1];
				model.stt = lstData.aVector[i].aString[0];
				model.nameItem = lstData.aVector[i].aString[1];
				lstRankClan.Add(model);
			}
			TabOnClick(tabCurr);
		}
	}

	/// <summary>
	/// The own entry also carries aNumber[2] into lien_thang and the online count in aNumber[3].
	/// FillData runs before the rows are built, so the header updates even for a reply with no
	/// other players.
	/// </summary>
	public void SetDataRankTopPerson(ListCommonVector lstData)
	{
		if(lstData.aVector.Count > 0)
		{
			lstRankPerson.Clear();
			UserModel.getInstance().warClan.rankMe.score = (int)lstData.aVector[0].aNumber[0];
			UserModel.getInstance().warClan.rankMe.itemId = (int)lstData.aVector[0].aNumber[1];
			UserModel.getInstance().warClan.rankMe.lien_thang = (int)lstData.aVector[0].aNumber[2];
			UserModel.getInstance().warClan.numberOnline = lstData.aVector[0].aNumber[3];
			UserModel.getInstance().warClan.rankMe.stt = lstData.aVector[0].aString[0];
			UserModel.getInstance().warClan.rankMe.nameItem = lstData.aVector[0].aString[1];
			FillData();
			for (int i = 1; i < lstData.aVector.Count; i++) 
			{
				RankTopWarClanModel model = new RankTopWarClanModel();
				model.score = (int)lstData.aVector[i].aNumber[0];
				model.itemId = (int)lstData.aVector[i].aNumber[1];
				model.stt = lstData.aVector[i].aString[0];
				model.nameItem = lstData.aVector[i].aString[1];
				lstRankPerson.Add(model);
			}
			TabOnClick(tabCurr);
		}
	}
	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);

		switch (eventId) 
		{
		case Protocol.OUT_ROOM_WAR_CLAN:
		{
			// After starting the scene load, the same packet is handed back to mNetController.
			loadScene("MapWarClanScene");
			Game.GetInstance ().mNetController.addPackage (Protocol.OUT_ROOM_WAR_CLAN, data);
			break;
		}
		case Protocol.RANK_TOP_WAR_CLAN:
		{
			ListCommonVector lstData = K2Socket1.parse<ListCommonVector>(data);
			SetDataRankTopClan(lstData);
			break;
		}
		case Protocol.RANK_TOP_WAR_CLAN_PRO: //ranking bxh user
		{
			ListCommonVector lstData = K2Socket1.parse<ListCommonVector>(data);
			SetDataRankTopPerson(lstData);
			break;
		}
		case Protocol.LOAD_CHAT_WAR_CLAN:
			ProtoListChat list = K2Socket1.parse<ProtoListChat>(data);
			Debug.Log (list.aChat.Count);
			// The reply lists the newest message first, so walking backwards appends oldest first.
			// For times [30, 20, 10] it appends 10, 20, 30, and i == 0 sets lastRequestTime to 30.
			for(int i = list.aChat.Count - 1; i >= 0; i--)
			{
				ProtoChat msg = list.aChat[i];
				ChatModel model = new ChatModel();
				model.userId = msg.userId;
				// A missing avatar becomes "0", so int.Parse never gets an empty string.
				string m_IdAva = (string.IsNullOrEmpty(msg.avatar)==true)?"0":msg.avatar;
				model.avatarId = int.Parse(m_IdAva);
				model.name = msg.name;
				model.message = msg.message;
				model.channel = msg.channel;
				model.vip = msg.vip;
				model.timeCreated = msg.time;
				model.messageId = msg.msgId;
				model.messageType = msg.msgType;
				if(i == 0)
				{
					this.lastRequestTime = model.timeCreated;
				}

				UserModel.getInstance().warClan.lstDataChat[UserModel.getInstance().warClan.myRoomId].Add(model);
			}
			// The whole cached room list is rebound, then scrolled to the newest message.
			this.layoutChat.setAdapter(UserModel.getInstance().warClan.lstDataChat[UserModel.getInstance().warClan.myRoomId], true);
			this.layoutChat.scrollToLast(0f);
			break;
		case Protocol.CHAT_WAR_CLAN:
			inputChat.text = string.Empty;
			break;
		case Protocol.TO_SEARCH_WAR_CLAN:
		{
			PanelSearchWarClan.ShowPopup();
			break;
		}
		}
	}
}
