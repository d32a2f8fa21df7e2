/*
 * Gathers the client's fixed identifiers: build strings, two negative socket-status event ids, and
 * the numeric service ids that arrive with each server action. InputHandler passes these numbers
 * unchanged to Game.ProcessKEvent, and handlers tell messages apart by value alone. Values are
 * grouped by feature but not numbered in order, and some numbers appear under more than one name.
 */
using UnityEngine;

public class BemConstants {
	/// <summary>
	/// A const, so it cannot change while the game runs, unlike CP_CODE below.
	/// </summary>
	public const string version = "1.4.9";
	public const string OS_TYPE = "ANDROID";
	public const string PLATFORM = "ANDROID";
	/// <summary>
	/// Static rather than const, so unlike the other members this value can be reassigned at
	/// runtime, and readers see the current value.
	/// </summary>
	public static string CP_CODE = "unt";
	/////////  SERVICE ///////
	public const int CONNECT_SOCKET_SUCCESS = -1;
	public const int CONNECT_SOCKET_FAIL = -2;
	/// <summary>
	/// From here on the values are service ids. InputHandler.ProcessPacket hands each action's
	/// service number straight to Game.ProcessKEvent, so each value must equal the number the
	/// server sends for that action. Renumbering one here silently breaks its handler, with no
	/// compile error.
	/// </summary>
	public const int TOAST_MSG = 1;
	public const int POPUP_MSG = 2;
	public const int SLIDE_MSG = 3;
	public const int LIST_ACTION = 4;
	public const int UPDATE_MONEY = 5;
	public const int SHOP_REQUIRE = 6;
	public const int TOPUP_REQUIRE = 7;
	public const int LOG_OUT = 56;
	public const int LOGIN_REQUIRE = 8;
	/// <summary>
	/// Shares 11 with CLIENT_RESUME, so a switch on the number cannot give the two separate case
	/// labels.
	/// </summary>
	public const int PLAYER_JOIN = 11;
	public const int TABLE_LEAVE = 12;
	public const int TABLE_END_GAME = 13;
	public const int TABLE_LEAVE1 = 14;
	public const int TEAM_CREATE = 20;
	public const int TEAM_JOIN = 21;
	public const int TEAM_LEAVE = 22;
	public const int FRIEND_INVITE = 23;
	public const int INVITE_BATTLE = 24;
	public const int MATCH_SEARCH = 25;
	public const int MATCH_FOUND = 26;
	public const int MAP_DATA = 27;
	public const int PLAYER_READY = 28;
	/// <summary>
	/// Same number as InputHandler's private PACKAGE_REV_INGAME, but that one is sent to
	/// mBattle.mGame.ProcessKEvent instead of Game.GetInstance().ProcessKEvent.
	/// </summary>
	public const int TABLE_STATE = 30;
	public const int CLIENT_INPUT = 31;
	/// <summary>
	/// 87 is also CANCLE_INVITE_BATTLE, so a handler receiving 87 cannot tell from the number which
	/// of the two was meant.
	/// </summary>
	public const int CANCLE_JOIN_TEAM = 87;
	public const int CHOSSE_MAP_STATUS = 35;
	public const int CANCLE_GAME = 36;
	public const int PLAYER_JOIN_TEAM = 37;
	public const int TEAM_STATUS = 34;
	public const int KICK_MEMBER = 32; 		// kickmember
	public const int HAVE_SEARCH_TEAM = 40;
	public const int TOP_BOSS = 41;
	public const int CLEAR_BOSS = 44;
	public const int BOSS_LEVEL_STATUS = 45; // danh sach ma tran
	/// <summary>
	/// 59 is also LOGIN_FAIL, so both names reach the same handler.
	/// </summary>
	public const int GEN_UDID = 59;
	public const int SHOP_BUY_ITEM = 62;
	public const int INVENTORY_LIST_ITEM = 63;
	public const int SHOP_LIST = 64;
	public const int FORCE_REFRESH_SHOP = 65;
	public const int ITEM_ACTION_USE = 66;   // su dung item tren ban choi
	/// <summary>
	/// This value (67) and SET_ITEM_USE (68) are reused by LIST_CHOSE_ITEM and CHOOSE_BATTLE_ITEM
	/// further down.
	/// </summary>
	public const int UNLOCK_CHARACTER = 67;
	public const int SET_ITEM_USE = 68;
	public const int GET_ITEM_USE = 69;
	public const int SHOP_SELL_ITEM = 77;
	/// <summary>
	/// 78 is shared with LOGIN_INFORM.
	/// </summary>
	public const int MONTHLY_CARD_STATUS = 78;
	public const int MONTHLY_CARD_RECEIVED = 79;
	public const int TEAM_READY = 42;
	public const int GAME_BONUS = 43;
	public const int HISTORY_INFO = 121;
	public const int VIP_INFO = 128;
	
	/// <summary>
	/// Both ping ids sit far above the 1 to 509 range used by every other service id.
	/// </summary>
	public const int GAME_PING = 10001;
	public const int PING_IDLE = 10003;
	
	public const int LIST_NOTIFY = 76;
	public const int DUPLICATE_LOGIN = 503;
	public const int SYNC_MONEYS = 505;
	public const int JOIN_BATTLE_FAIL = 508;
	public const int LOGIN_SESSION = 50;
	public const int LOGIN_FAIL = 59;
	public const int CONFIG_FUNCTION = 97;
	public const int LOGIN_INFORM = 78;
	public const int LANGUAGE_IN_GAME = 509;
	public const int TOP_PLAYER = 120;
	public const int SELECT_FIRST_CHARACTER = 57;
	// mission
	public const int MISSION_STATUS = 100;
	public const int RECIEVE_MISSION = 102;
	// event
	public const int EVENT_STATUS = 103;
	public const int RECIEVE_EVENT = 105;
	public const int EVENT_STATUS_DETAIL = 109;
	//friend
	public const int DELETE_FRIEND = 85;
	public const int FRIENDS_USER = 84;
	public const int FIND_FRIENDS = 83;
	public const int ACCEPT_FRIENDS = 82;
	public const int REQUEST_ADD_FRIENDS = 81;
	public const int LIST_INBOX = 80;
	public const int INVITE_ADD_FRIEND = 86;
	public const int CANCLE_INVITE_BATTLE = 87;
	public const int RECEIVE_ACCEPT_FRIEND = 88;
	public const int READ_MSG = 89;
	public const int RECEIVED_BONUS = 90;
	public const int LOCK_ADD_FRIEND = 91;
	public const int FRIEND_FB = 92;
	public const int LIST_REQUEST_ADD_FRIEND = 95;
	
	//chat
	public const int CLIENT_RESUME = 11;
	public const int CHAT_TEXT = 38;
	public const int CHAT_ICON = 15;
	public const int WORLD_CHAT_DATA = 93;
	public const int WORLD_CHAT = 94;
	public const int HOME_CHAT_HISTORY = 96;
	public const int CLAN_CHAT_LIST = 159;
	public const int CLAN_CHAT = 160;

	public const int EXCHANGE_GEM_STATUS = 70;
	public const int EXCHANGE_GEM = 71;
	
	public const int SPIN_STATUS = 110;
	public const int SPIN = 111;
	public const int EXCHANGE_STAR = 112;
	
	public const int CHEST_STATUS = 113;
	public const int OPEN_CHEST = 114;
	 
	public const int ACTIVE_GIFT_STATUS = 115;
	public const int ACTIVE_GIFT_GET = 116;
	
	public const int SIGNIN_REWARD_STATUS = 117;
	public const int SIGNIN_REWARD_GET = 118;
	
	public const int THANH_TOAN_STATUS = 72;
	public const int THANH_TOAN_CARD = 73;
	public const int THANH_TOAN_IAP = 74;
	public const int THANH_TOAN_HISTORY = 75;

	public const int LIST_COST_MATERIAL = 130;
	public const int BUY_MATERIAL = 131;
	public const int SELL_MATERIAL = 133;
	public const int UPGRADE_BOMB = 132;
	public const int UPGRADE_STAR_PET = 134;
	public const int UPGRADE_CLOTHES = 135;
	public const int EQUIP_AVATAR = 136;
	public const int PET_EAT = 137;
	
	public const int LIST_SYMBOL = 144;
	public const int LIST_UFO_STONE = 147;
	public const int LIST_UFO = 148;
	public const int UPGRADE_UFO = 149;
	public const int UPGRADE_PET = 183;
	public const int USER_AVATAR_STATUS = 139;
	public const int BUY_USER_AVATAR = 138;
	public const int CLAN_CREATE = 150;
	/// <summary>
	/// CLAN_SLOGAN and CLAN_SETTING both equal 151.
	/// </summary>
	public const int CLAN_SLOGAN = 151;
	public const int CLAN_STATUS = 165;
	public const int CLAN_SETTING = 151;
	public const int CLAN_SEARCH = 167;
	public const int CLAN_JOIN = 153;
	public const int CLAN_LEAVE = 169;
	public const int CLAN_MEMBER_LIST = 166;
	public const int CLAN_KICK = 154;
	public const int CLAN_TOP = 168;
	public const int CLAN_MUSTER = 162;
	public const int CLAN_SET_POSITION = 170;
	public const int KICK_NOTIFY = 174;
	public const int YOUR_CLAN_STATUS = 175;
	public const int ANSWER_REQUEST_JOIN_CLAN = 176;
	public const int NOTIFY_JOIN_CLAN =177;
	public const int CLAN_SUGGESTION = 173;
	
	public const int CLAN_CHANGE_NAME = 155;
	public const int INVITE_JOIN_CLAN = 178;
	public const int INVITE_JOIN_CLAN_NOTIFY = 179;
	public const int ACCEPT_JOIN_CLAN = 180;
	public const int BONUS_WAR_CLAN = 181;
	public const int SEND_BONUS_WAR_CLAN = 182;

	// mode hunting
	public const int ACTION_STATUS = 200;
	public const int HUNTING_STATUS = 210;
	public const int JOIN_HUNTING = 211;
	public const int MATERIAL_STATUS = 212;
	public const int JOIN_MATERIAL = 213;
	public const int WORLD_BOSS_STATUS = 214;
	public const int JOIN_WORLD_BOSS = 215;
	public const int GIFT_BOSS = 216; 
	public const int SKIP_WAITTING_HUNTING = 217;
	public const int SKIP_WAITTING_MATERIAL = 218;
	// mode clan war
	public const int MAP_WAR_STATUS = 219;
	public const int ROOM_PREVIEW_CLAN_WAR = 220;
	public const int JOIN_ROOM_WAR_CLAN = 221;
	public const int TOP_CLAN_WAR_CLAN = 223;
	public const int TOP_PERSON_WAR_CLAN = 224;
	public const int CHAT_LIST_WAR_CLAN = 226;
	public const int CHAT_WAR_CLAN = 227;
	public const int MATCH_BATTLE_WAR_CLAN = 228;  
	public const int DESTROY_MATCH_BATTLE_WAR_CLAN = 229;
	public const int STATISTICAL_WAR_CLAN = 230;
	public const int RANK_WAR_CLAN = 235;
	
	public const int BATTLE_HISTORY = 123;
	public const int GIFT_CODE = 124;
	public const int CHAT_ADMIN_LIST = 125;
	public const int CHAT_ADMIN = 126;
	public const int USER_REPORT = 127;
	public const int RANK_TOP_STATUS = 129;
	public const int RANK_TOP_MONITOR = 146;
	public const int MAP_AWARD_STATUS = 140;
	public const int MAP_GET_AWARD = 141;
	public const int UPGRADE_GADGET = 142;
	public const int REJOIN_OUT_GAME = 46;
	public const int JOIN_BATTLE = 47;
	public const int SERVER_BATTLE_INFO = 48;
	public const int SYN_REWARD = 504;
	public const int SUPPORT_STATUS = 49;
	public const int BUY_SUPPORT_STATUS = 400;
	public const int TRACKING_MONEY = 506;
	
	/// <summary>
	/// These two reuse 67 and 68 from UNLOCK_CHARACTER and SET_ITEM_USE, so those pairs cannot be
	/// told apart by number.
	/// </summary>
	public const int LIST_CHOSE_ITEM = 67;
	public const int CHOOSE_BATTLE_ITEM = 68;
	// slot machine
	public const int SLOT_MACHINE_STATUS = 231;
	public const int SLOT_MACHINE_PLAY = 232;
	public const int SLOT_MACHINE_TOP = 233;
	
	// Request INVITE FB 
	public const int STATUS_INVITE_FB = 242;
	public const int INVITE_FB = 243;
	public const int RECEIVE_REWARD_INVITE = 244;

	// arena mode
	public const int ARENA_JOIN = 236;  
	/// <summary>
	/// Arena ids run from 236 to 245 but skip 242 to 244, which belong to the invite group above,
	/// and cancel uses 201.
	/// </summary>
	public const int ARENA_SEARCH_BATTLE = 237;  
	public const int ARENA_LIST_USER = 238;  
	public const int ARENA_LIST_USER_KONOCK_OUT = 239; 
	public const int ARENA_ROOMINFOR = 240;
	public const int ARENA_ATENTION_BATTLE = 241;
	public const int ARENA_OUT = 245;
	public const int ARENA_SEARCH_CANCLE = 201 ;
	//graft
	public const int LIST_GRAFT_TAB = 300;
	public const int LIST_GRAFT_DETAIL = 301;
	public const int LIST_GRAFT_COMPONENT = 302;
	public const int GRAFT_ITEM = 303;

	///////////HAL////////////
	public const int GIVE_A_GIFT = 98;
	public const int REQUEST_MARRY = 184;
	public const int ACCEPT_MARRY = 119;
	public const int DIVORCE = 99;

	// url
	public const string NAP_URL = "http://game-site.example/nap";
}
