using System.Collections.Generic;

/// <summary>
/// What the client keeps for the session only: chat lists and their refresh timers, login
/// messages, timers of the home screen.
/// </summary>
public class MiniModel
{
	private static MiniModel instance;

	public static MiniModel Instance
	{
		get {
			if (instance == null) {
				instance = new MiniModel();
			}
			return instance;
		}
	}

	public static void Reset()
	{
		instance = new MiniModel();
	}

	public List<ChatModel> lstChatRoom = new List<ChatModel>();
	public List<ChatModel> lstChatWorld = new List<ChatModel>();
	public List<ChatModel> lstChatAdmin = new List<ChatModel>();
	public List<ChatModel> lstChatClan = new List<ChatModel>();
	public List<ChatModel> lstChatWorldReview = new List<ChatModel>();
	public List<ChatModel> lstChatClanReview = new List<ChatModel>();
	public bool updateReviewChat;
	// time of the newest message received, sent back to get only newer ones
	public long chatWorldLastReqTime;
	public long chatClanLastReqTime;
	// seconds until the chat is asked for again (0 = ask now)
	public TimeStruct refreshChatWorld;
	public TimeStruct refreshChatAdmin;
	public TimeStruct refreshChatClan;
	public TimeStruct refreshChatReview;

	public List<InformModel> lstInformText = new List<InformModel>();
	public List<InformModel> lstInformImage = new List<InformModel>();
	public bool ShowFirstRechargeWhenLogin;
	public bool ShowFirstRechargeInStore;

	public ActiveGiftModel activeGiftModel = new ActiveGiftModel();
	public OpenChestModel openChestModel = new OpenChestModel();
	public NotifyFreeEnergyModel mNotifyFreeEnergyModel = new NotifyFreeEnergyModel();

	// music of the login screen or of the home screen
	public string getTheme(bool login)
	{
		return login ? "Theme_Login" : "Theme_Main";
	}

	// the player left the clan
	public void clearAllClanChat()
	{
		lstChatClan.Clear();
		lstChatClanReview.Clear();
		chatClanLastReqTime = 0;
		refreshChatClan = 0;
	}
}
