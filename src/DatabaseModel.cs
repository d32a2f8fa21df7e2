/*
 * Builds the game's lookup tables from one JSON text on the first getInstance call, using the
 * language asset when createTextAsset returns one and the default asset otherwise. Each array
 * becomes a dictionary keyed by its id, level or vip field, and payOff and unlockGadget are
 * unpacked from flat arrays. The same text is then read again into the boss map, monster element,
 * symbol and tip tables. setLanguge rebuilds every table as new objects, so anything still holding
 * an old dictionary keeps the old texts.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's static tables, read from the TextAsset Pack/Database/database (or the one of the
/// current language, database_&lt;language&gt;).
/// </summary>
public class DatabaseModel
{
	private static DatabaseModel instance;

	public Dictionary<int, HeroModel> dataHero;
	public Dictionary<int, AvatarModel> dataSetAvatar;
	public Dictionary<int, PetModel> dataPet;
	public Dictionary<int, BombModel> dictBomb;
	public Dictionary<int, ItemConsumeModel> dataItemConsume;
	public Dictionary<int, MaterialModel> dictMaterial;
	public Dictionary<int, PetFoodModel> dataPetFood;
	public Dictionary<int, StoneModel> dictStone;
	public Dictionary<int, UFOModel> dictUfo;
	public Dictionary<int, ItemGadgetModel> dataItemGadget;
	public Dictionary<int, UserAvatarModel> dataAvatarHeroUser;
	public Dictionary<int, RankModel> dataRank;
	public Dictionary<int, VIPBenefit> dataVIPBenefit;
	public Dictionary<int, ClanConfigModel> dataClanConfig;
	public Dictionary<int, UpgradeBombModel> dictUpgradeBommb;
	// item type -> rank -> gold paid when the player sells one
	public Dictionary<int, Dictionary<int, long>> dataPayOff;
	// gadget slot -> user level that unlocks it
	public Dictionary<int, int> dataUnlockGadget;
	public Dictionary<string, Sprite> dictIconChat;
	public List<MapModel> lstMap;
	public DatabaseMap dataAiBoss;
	public DataElementMonster dataElementMonster;
	public DataSymbol dataSymbol;
	public DataTipAction dataTipAction;

	public static DatabaseModel getInstance()
	{
		if (instance == null) {
			instance = new DatabaseModel();
			instance.load();
		}
		return instance;
	}

	// texts follow the language: the tables are read again
	public void setLanguge()
	{
		load();
	}

	private void load()
	{
		// The language comes from UserModel's saved settings; for example "en" looks for
		// Pack/Database/database_en before the default asset.
		string language = UserModel.getInstance().mSave.language;
		TextAsset asset = Util.createTextAsset("Pack/Database/database_" + language, "database_" + language);
		if (asset == null) {
			asset = Util.createTextAsset("Pack/Database/database", "database");
		}
		string text = asset.text;
		DatabaseData data = JsonUtility.FromJson<DatabaseData>(text);
		dataHero = toDict(data.hero, m => m.idItem);
		dataSetAvatar = toDict(data.avatar, m => m.idItem);
		dataPet = toDict(data.pet, m => m.idItem);
		dictBomb = toDict(data.bomb, m => m.idItem);
		dataItemConsume = toDict(data.itemConsume, m => m.idItem);
		dictMaterial = toDict(data.material, m => m.idItem);
		dataPetFood = toDict(data.petFood, m => m.idItem);
		dictStone = toDict(data.stone, m => m.idItem);
		dictUfo = toDict(data.ufo, m => m.idItem);
		dataItemGadget = toDict(data.gadget, m => m.idItem);
		dataAvatarHeroUser = toDict(data.userAvatar, m => m.idItem);
		dataRank = toDict(data.rank, m => m.id);
		dataVIPBenefit = toDict(data.vip, m => m.vip);
		dataClanConfig = toDict(data.clanConfig, m => m.level);
		dictUpgradeBommb = toDict(data.upgradeBomb, m => m.level);
		lstMap = new List<MapModel>(data.map);

		dataPayOff = new Dictionary<int, Dictionary<int, long>>();
		// Reads [type, rank, price] triples and ignores a trailing incomplete one; for example [7,
		// 2, 500] sets dataPayOff[7][2] to 500.
		for (int i = 0; i + 2 < data.payOff.Length; i += 3) {
			int type = (int)data.payOff[i];
			if (!dataPayOff.ContainsKey(type)) {
				dataPayOff.Add(type, new Dictionary<int, long>());
			}
			dataPayOff[type][(int)data.payOff[i + 1]] = data.payOff[i + 2];
		}
		dataUnlockGadget = new Dictionary<int, int>();
		// Reads [slot, level] pairs; for example [1, 10, 2, 20] maps slot 1 to level 10 and slot 2
		// to level 20, and an odd last entry is ignored.
		for (int i = 0; i + 1 < data.unlockGadget.Length; i += 2) {
			dataUnlockGadget[data.unlockGadget[i]] = data.unlockGadget[i + 1];
		}
		dictIconChat = new Dictionary<string, Sprite>();
		// iconChat is a count: 3 loads icon_chat_0 to icon_chat_2, each under a key of the same
		// name.
		for (int i = 0; i < data.iconChat; i++) {
			dictIconChat["icon_chat_" + i] = Util.createSprite("Images/IconChat/icon_chat_" + i);
		}

		// JsonUtility fills only the fields each class declares, so one text can serve several
		// tables.
		dataAiBoss = JsonUtility.FromJson<DatabaseMap>(text);
		dataElementMonster = JsonUtility.FromJson<DataElementMonster>(text);
		dataSymbol = JsonUtility.FromJson<DataSymbol>(text);
		dataTipAction = JsonUtility.FromJson<DataTipAction>(text);
	}

	private static Dictionary<int, T> toDict<T>(T[] rows, System.Func<T, int> key)
	{
		Dictionary<int, T> dict = new Dictionary<int, T>();
		foreach (T row in rows) {
			// A duplicate key keeps the last row instead of throwing.
			dict[key(row)] = row;
		}
		return dict;
	}

	public List<MapModel> getMapListMap(int worldTab)
	{
		// Returns a new list of the maps whose world equals worldTab, in table order.
		return lstMap.FindAll(m => m.world == worldTab);
	}

	public TipActionModel getTipActionById(int id)
	{
		// This is a linear search that returns null when no tip has the id.
		foreach (TipActionModel tip in dataTipAction.tip_action) {
			if (tip.id == id) {
				return tip;
			}
		}
		return null;
	}

	// a profile icon; one not in the table gets a row of its own with no name
	public UserAvatarModel getUserAvatarById(int id)
	{
		UserAvatarModel avatar;
		if (!dataAvatarHeroUser.TryGetValue(id, out avatar)) {
			avatar = new UserAvatarModel();
			avatar.idItem = id;
			avatar.imgId = id;
			avatar.itemName = string.Empty;
		}
		return avatar;
	}
}
