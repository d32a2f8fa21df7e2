using System;
using System.Collections.Generic;
using UnityEngine;
using com.proto;

/// <summary>
/// The logged-in player. Reset() starts a new session; the saved account and settings stay.
/// </summary>
public class UserModel
{
	private static UserModel instance;
	private const string KEY_SETTING = "Setting#";

	public SaveData mSave;
	public UserSettingModel mSetting;

	public int userId;
	public string userName;
	public int serverId;
	public int idSocket;
	public bool debug;
	public int VIP;
	// gems bought so far (VIP progress)
	public long GemLoaded;
	public long starLucky;
	private long gold;
	private long gem;
	private long trophy;
	private long rank;
	// boss tokens and medals
	public long Boss;
	public long Medal;

	public PlayerAvatar mAvatar = new PlayerAvatar();
	public UserLevelModel mLevel = new UserLevelModel();
	public UserStaminaModel mStamina = new UserStaminaModel();
	public UserAtomicModel atomic = new UserAtomicModel();
	public UserInventoryModel inventory = new UserInventoryModel();
	public UserSymbolModel mSymbol = new UserSymbolModel();
	public UserUFOModel mUFO = new UserUFOModel();
	public UserWinRateModel mWinrate = new UserWinRateModel();
	public UserEventEffect eventEffect = new UserEventEffect();
	public UserFriendModel friendUser = new UserFriendModel();
	public UserClanModel clan = new UserClanModel();
	public WarClanUserModel warClan = new WarClanUserModel();
	public RoomModel roomModel = new RoomModel();
	public ActionSceneModel actionSceneModel = new ActionSceneModel();
	public MapBossStatusModel mMapBossStatus = new MapBossStatusModel();
	public SupportBossModel mSupportBoss = new SupportBossModel();
	public NotifyModel mNotify = new NotifyModel();
	public CardMonthModel mCardMonth = new CardMonthModel();
	public CardMonthModel mCardMonthVip = new CardMonthModel();
	// set while the player is in a battle
	public BattleModel mBattle;

	// from the login server's first config
	public bool submitting;
	public bool loadRes;
	public int maxInput;
	// top-up pages: title -> url
	public Dictionary<string, string> lstShowBuy = new Dictionary<string, string>();

	public bool statusSearching;
	public bool updateAvatar;
	public bool needUpdateFriend = true;
	public int lockAddFriend;
	public Dictionary<long, ProtoInviteBattle> cacheDataInviteBattle = new Dictionary<long, ProtoInviteBattle>();
	public Dictionary<long, CommonVector> cacheDataInviteJoinClan = new Dictionary<long, CommonVector>();
	// replies kept for a while, by event id
	private Dictionary<int, DataCache> dictCache = new Dictionary<int, DataCache>();

	public UserModel()
	{
		mSave = new SaveData();
		mSetting = new UserSettingModel();
		mSetting.useJoyStick = PlayerPrefs.GetInt(KEY_SETTING + "useJoyStick", UserSettingModel.CONTROL_JOYSTICK_MOVE);
		mSetting.displayNameIngame = PlayerPrefs.GetInt(KEY_SETTING + "displayNameIngame", 1);
		mSetting.languageIngame = PlayerPrefs.GetInt(KEY_SETTING + "languageIngame", 0);
		lockAddFriend = PlayerPrefs.GetInt("LockAddFriend", 0);
	}

	public static UserModel getInstance()
	{
		if (instance == null) {
			instance = new UserModel();
		}
		return instance;
	}

	public static void Reset()
	{
		UserModel old = instance;
		instance = new UserModel();
		if (old != null) {
			instance.mSave = old.mSave;
			instance.mSetting = old.mSetting;
		}
	}

	public void saveSetting()
	{
		PlayerPrefs.SetInt(KEY_SETTING + "useJoyStick", mSetting.useJoyStick);
		PlayerPrefs.SetInt(KEY_SETTING + "displayNameIngame", mSetting.displayNameIngame);
		PlayerPrefs.SetInt(KEY_SETTING + "languageIngame", mSetting.languageIngame);
	}

	public long getGold()
	{
		return gold;
	}

	public void SetGold(long gold)
	{
		this.gold = gold;
	}

	public long getGem()
	{
		return gem;
	}

	public void SetGem(long gem)
	{
		this.gem = gem;
	}

	public long getTrophy()
	{
		return trophy;
	}

	public void SetTrophy(long trophy)
	{
		this.trophy = trophy;
	}

	// rank id (key of DatabaseModel.dataRank), 0 before the first one is known
	public long getRank()
	{
		return rank;
	}

	public void SetRank(int rank)
	{
		this.rank = rank;
	}

	public string getRankName()
	{
		return Util.getRankName((int)rank);
	}

	// keeps a reply (or only the time it came) for the given seconds
	public void setDataCache(int key, int seconds, byte[] data = null)
	{
		DataCache cache = new DataCache();
		cache.lastTime = DateTime.Now;
		cache.expTime = seconds;
		cache.data = data;
		dictCache[key] = cache;
	}

	// true when nothing is kept under the key or it is too old
	public bool ExpiredTimeCache(int key)
	{
		DataCache cache;
		if (!dictCache.TryGetValue(key, out cache)) {
			return true;
		}
		return cache.expiredTimeCache();
	}
}
