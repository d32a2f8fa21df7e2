/*
 * Turns server reward data into display records and, outside preview, applies it to the player.
 * parseListReward walks a flat list of longs in which each record is a type code followed by that
 * type's fields. It looks ids up in DatabaseModel's catalogs, pushes held totals and new items
 * into UserModel, and returns one RewardModel subclass per shown reward. parseGateReward builds
 * such a list from drop items and parses it in preview. parseModelFromProtoShop maps a shop proto
 * to a ShopModel around a catalog item, and the subclasses only add per-type fields and fix their
 * type code.
 */
using System;
using System.Collections.Generic;
using I2.Loc;

public class RewardModel {
	public int id;
	public int imgId;
	public int type;
	public int rank;
	public long number;
	public string nameItem;
	public string desc;
	public RewardModel() {
		resetInfo();
	}

	/// <summary>
	/// Each drop adds three entries (type, id, 1), and the list is parsed in preview, so nothing is
	/// applied to the player. For id-keyed types the 1 is read as the count: a drop of type 8 and
	/// id 5 gives [8, 5, 1] and one MaterialReward with id 5 and number 1. An empty array gives an
	/// empty list.
	/// </summary>
	public static List<RewardModel> parseGateReward(DropItemModel[] drop_item)
    {
      List<long> common = new List<long>();
      for (int j = 0; j < drop_item.Length; j++)
            {
                int type = drop_item[j].type;
                int id = drop_item[j].id;
                common.Add(type);
                common.Add(id);
                common.Add(1);
            } 


      return parseListReward(common,true);
    }
	/// <summary>
	/// parseListReward branches on these codes; the same numbers appear as ItemModel.type
	/// (MaterialModel uses 8) and as the shop proto types in parseModelFromProtoShop.
	/// </summary>
	public const int NONE = 0;
	public const int GOLD = 1;
	public const int GEM = 2;
	public const int ITEM_CONSUME = 3;
	public const int AVATAR = 4;
	public const int TROPHY = 5;
	public const int EXP = 6;
	public const int BOMB = 7;
	public const int MATERIAL = 8;
	public const int PET_FOOD = 9;
	public const int PET_FRAGMENT = 10;
	public const int AVATAR_FRAGMENT = 11;
	public const int PET = 12;
	public const int HERO_EXP = 13;
	public const int PET_EXP = 14;
	public const int USER_ENERGY = 15;
	public const int PET_ENERGY = 16;
	public const int HERO = 17;
	public const int ATOMIC = 18;
	public const int ICON_AVATAR = 19;
	public const int ITEM_GADGET = 20;
	public const int BOSS = 21;
	public const int MEDAL = 22;
	public const int CLAN_MEDAL = 23;
	public const int NUMBER_ATK = 24;
	public const int UPDATE_RANK_ID = 25;
	public const int UFO = 26;
	public const int STONE = 27;
	public const int SYMBOL = 28;
	/// <summary>
	/// Reuses HERO's code, 17.
	/// </summary>
	public const int SHOP_TYPE_HERO = HERO;
	/// <summary>
	/// Reads common as consecutive records: the type, then type-specific fields. Each branch leaves
	/// i on the record's last field, so the loop's i++ lands on the next type. Non-preview records
	/// carry extra fields (held total, server id, level or exp) that preview records lack, so the
	/// preview flag must match how the list was built. Example, non-preview [1, 500, 100, 25, 3]:
	/// gold is set to 500, a GoldReward with number 100 is listed, rank is set to 3, and one reward
	/// is returned.
	/// </summary>
	public static List<RewardModel> parseListReward(List<long> common, bool preview = false) {
		List<RewardModel> lstModelIncrease = new List<RewardModel>();
		// Any exception, such as reading past the list end, a missing catalog id or a failed cast,
		// returns the rewards built so far; changes already pushed to UserModel are not undone
		// here.
		try {
			// An unknown type code such as NONE, UFO or SYMBOL ends parsing and returns what was
			// built, ignoring the rest of the list.
			for (int i = 0; i < common.Count; i++) {
				int modelType = (int) common[i++];
				long number = 0;
				// Layout [1, held, change], or [1, change] in preview; the held total replaces the
				// user's gold, and the reward is listed only for a positive change.
				if (modelType == GOLD) {
					GoldReward tmpModel = new GoldReward();
					string nameItem = ScriptLocalization.Vang;
					tmpModel.nameItem = nameItem;

					if (!preview) {
						tmpModel.numberExist = (long) common[i++];
						number = (long) common[i];
						UserModel.getInstance().SetGold(tmpModel.numberExist);
					} else {
						number = (long) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == GEM) {
					// Same layout and rule as gold, applied to gems.
					GemReward tmpModel = new GemReward();
					string nameItem = ScriptLocalization.Kimcuong;
					tmpModel.nameItem = nameItem;
					if (!preview) {
						tmpModel.numberExist = (long) common[i++];
						number = (long) common[i];
						UserModel.getInstance().SetGem(tmpModel.numberExist);
					} else {
						number = (long) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == ITEM_CONSUME) {
					// Layout [3, id, held, change], or [3, id, change] in preview.
					ItemConsumeReward tmpModel = new ItemConsumeReward();
					tmpModel.id = (int) common[i++];
					// Working on a copy keeps the number set below off the catalog entry.
					ItemConsumeModel itemM =  (ItemConsumeModel) 
							DatabaseModel.getInstance().dataItemConsume[tmpModel.id].ShallowCopy();
					tmpModel.imgId = itemM.imgId;

					tmpModel.rank = itemM.rank;
					tmpModel.nameItem = itemM.itemName;
					tmpModel.desc = itemM.Desc;
					if (!preview) {
						tmpModel.numberExist = (int)common[i++];
						number = (int) common[i];
						itemM.number = tmpModel.numberExist;
						// The inventory gets a further copy carrying the held total as its number.
						UserModel.getInstance().inventory.addInventer(itemM.ShallowCopy());
					} else {
						number = (int) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == AVATAR) {
					// Layout [4, id, level] in both modes; the reward is always listed, with no
					// count check.
					AvatarReward tmpModel = new AvatarReward();
					tmpModel.id = (int)common[i++];
					tmpModel.levelExist = (int)common[i];
					AvatarModel model = ((AvatarModel) DatabaseModel.getInstance().dataSetAvatar[tmpModel.id].ShallowCopy());
					tmpModel.imgId = model.imgId;

					tmpModel.rank = model.rank;
					tmpModel.nameItem = model.itemName;
					tmpModel.desc = model.Desc;
					if (!preview) {
						model.level = tmpModel.levelExist;
						UserModel.getInstance().inventory.addInventer(model);
					}
					lstModelIncrease.Add(tmpModel);
				} else if (modelType == TROPHY) {
					// Same layout as gold, but listed even when the change is zero or negative.
					TrophyReward tmpModel = new TrophyReward();
					string nameItem = ScriptLocalization.Cup;
					tmpModel.nameItem = nameItem;
					if (!preview) {
						tmpModel.numberExist = (long) common[i++];
						number = (long) common[i];
						UserModel.getInstance().SetTrophy(tmpModel.numberExist);
					} else {
						number = (long) common[i];
					}
					tmpModel.number = number;
					lstModelIncrease.Add(tmpModel);
				} else if (modelType == EXP) {
					// Layout [6, level, exp, change], or [6, change] in preview.
					ExpReward tmpModel = new ExpReward();
					string nameItem = ScriptLocalization.Kinhnghiem;
					tmpModel.nameItem = nameItem;
					if (!preview) {
						tmpModel.levelExist = (int) common[i++];
						tmpModel.expExist = (long) common[i++];
						number = (long) common[i];
						// The comparison must run before SetLevel overwrites the current level, so
						// Util.levelUp fires only on a real rise.
						if (tmpModel.levelExist > UserModel.getInstance().mLevel.getLevel())
							Util.levelUp();
						UserModel.getInstance().mLevel.SetLevel(tmpModel.levelExist);
						UserModel.getInstance().mLevel.SetExp((int) tmpModel.expExist);
					} else {
						number = (long) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == BOMB) {
					// Non-preview layout is [7, server id, catalog id, level], and preview drops
					// the server id. dictBomb is keyed by the catalog id held in imgId, and the
					// copy takes the server id as idItem. Always listed.
					BombReward tmpModel = new BombReward();
					if (!preview) {
						tmpModel.id = (int) common[i++];
						tmpModel.imgId = (int) common[i++];
						tmpModel.levelExist = (int) common[i];
						BombModel bombM =  (BombModel) DatabaseModel.getInstance().dictBomb[tmpModel.imgId].ShallowCopy();
						bombM.idItem = tmpModel.id;
						bombM.level = tmpModel.levelExist;
						tmpModel.nameItem = bombM.itemName;
						tmpModel.rank = bombM.rank;
						tmpModel.bombType = bombM.bombType;
						tmpModel.desc = bombM.Desc;
						UserModel.getInstance().inventory.addInventer(bombM);
					} else {
						tmpModel.imgId = (int) common[i++];
						tmpModel.levelExist = (int) common[i];
						BombModel bombM =  (BombModel) DatabaseModel.getInstance().dictBomb[tmpModel.imgId].ShallowCopy();
						tmpModel.nameItem = bombM.itemName;
						tmpModel.rank = bombM.rank;
						tmpModel.desc = bombM.Desc;
						tmpModel.bombType = bombM.bombType;
					}
					lstModelIncrease.Add(tmpModel);
				}
				else if (modelType == MATERIAL) {
					// Layout [8, id, held, change], or [8, id, change] in preview; materialType is
					// copied for display.
					MaterialReward tmpModel = new MaterialReward();
					tmpModel.id = (int) common[i++];
					MaterialModel model = (MaterialModel) DatabaseModel.getInstance().dictMaterial[tmpModel.id].ShallowCopy();
					tmpModel.imgId = model.imgId;

					tmpModel.rank = model.rank;
					tmpModel.nameItem = model.itemName;
					tmpModel.desc = model.Desc;
					tmpModel.materialType = model.materialType;
					if (!preview) {
						tmpModel.numberExist = (int) common[i++];
						number = (int) common[i];
						model.number = tmpModel.numberExist;
						UserModel.getInstance().inventory.addInventer(model);
					} else {
						number = (int) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				}
				else if (modelType == PET_FOOD) {
					// Same layout and handling as materials, using the pet food catalog.
					PetFoodReward tmpModel = new PetFoodReward();
					tmpModel.id = (int) common[i++];
					PetFoodModel model = (PetFoodModel) DatabaseModel.getInstance().dataPetFood[tmpModel.id].ShallowCopy();
					tmpModel.imgId = model.imgId;

					tmpModel.rank = model.rank;
					tmpModel.nameItem = model.itemName;
					tmpModel.desc = model.Desc;
					if (!preview) {
						tmpModel.numberExist = (int) common[i++];
						number = (int) common[i];
						model.number = tmpModel.numberExist;
						UserModel.getInstance().inventory.addInventer(model);
					} else {
						number = (int) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} 
                else if (modelType == STONE)
                {
                    // Layout [27, id, held, change], or [27, id, change] in preview.
                    StoneReward tmpModel = new StoneReward();
                    UnityEngine.Debug.Log("Stone");
                    tmpModel.id = (int)common[i++];
                    StoneModel model =  DatabaseModel.getInstance().dictStone[tmpModel.id].ShallowCopy();
                    tmpModel.imgId = model.imgId;

                    tmpModel.rank = model.rank;
                    tmpModel.nameItem = model.itemName;
                    tmpModel.desc = model.Desc;
                    if (!preview)
                    {
                        tmpModel.numberExist = (int)common[i++];
                        number = (int)common[i];
                        model.number = tmpModel.numberExist;
                        UserModel.getInstance().inventory.addInventer(model);
                    }
                    else
                    {
                        number = (int)common[i];
                    }
                    tmpModel.number = number;
                    UnityEngine.Debug.Log("Stone "+tmpModel.number);
                    if (number > 0)
                        lstModelIncrease.Add(tmpModel);
                }
                else if (modelType == PET_FRAGMENT)
				{
					// Layout [10, pet id, held, change], or [10, pet id, change]; the item is a
					// PetFragmentModel built from the pet catalog entry.
					PetFragmentReward tmpModel = new PetFragmentReward();
					tmpModel.id = (int) common[i++];
					PetModel petOrigin = (PetModel) DatabaseModel.getInstance().dataPet[tmpModel.id].ShallowCopy();
					PetFragmentModel model = new PetFragmentModel(petOrigin);
					tmpModel.imgId = model.imgId;
					tmpModel.rank = model.rank;
					tmpModel.nameItem = model.itemName;
					tmpModel.desc = model.Desc;
					if (!preview) {
						tmpModel.numberExist = (int) common[i++];
						number = (int) common[i];
						model.number = tmpModel.numberExist;
						UserModel.getInstance().inventory.addInventer(model);
					} else {
						number = (int) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == AVATAR_FRAGMENT) {
					// Same as pet fragments, built from the avatar catalog entry.
					AvatarFragmentReward tmpModel = new AvatarFragmentReward();
					tmpModel.id = (int) common[i++];
					AvatarModel avatarOrigin = (AvatarModel) DatabaseModel.getInstance().dataSetAvatar[tmpModel.id].ShallowCopy();
					AvatarFragmentModel model = new AvatarFragmentModel(avatarOrigin);
					tmpModel.imgId = model.imgId;

					tmpModel.rank = model.rank;
					tmpModel.nameItem = model.itemName;
					tmpModel.desc = model.Desc;
					if (!preview) {
						tmpModel.numberExist = (int) common[i++];
						number = (int) common[i];
						model.number = tmpModel.numberExist;
						UserModel.getInstance().inventory.addInventer(model);
					} else {
						number = (int) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == PET) {
					// Layout [12, id, level, star] in both modes; always listed.
					PetReward tmpModel = new PetReward();
					tmpModel.id = (int) common[i++];
					tmpModel.levelExist = (int) common[i++];
					tmpModel.starExist = (int) common[i];
					PetModel model =  (PetModel) DatabaseModel.getInstance().dataPet[tmpModel.id].ShallowCopy();
					tmpModel.imgId = model.imgId;
					tmpModel.rank = model.rank;
					tmpModel.nameItem = model.itemName;
					tmpModel.desc = model.Desc;
					if (!preview) {
						model.level = tmpModel.levelExist;
						model.star = tmpModel.starExist;
						UserModel.getInstance().inventory.addInventer(model);
					}
					lstModelIncrease.Add(tmpModel);
				} else if (modelType == HERO_EXP) {
					// Layout [13, hero id, level, exp, change], or [13, hero id, change]; the hero
					// copy brings the new level and exp into the inventory.
					HeroExpReward tmpModel = new HeroExpReward();
					tmpModel.id = (int) common[i++];
					HeroModel model =(HeroModel) DatabaseModel.getInstance().dataHero[tmpModel.id].ShallowCopy();
					tmpModel.imgId = model.imgId;

					tmpModel.rank = model.rank;
					tmpModel.nameItem = model.itemName;
					if (!preview) {
						tmpModel.levelExist = (int)common[i++];
						tmpModel.expExist = (long)common[i++];
						number = (long) common[i];
						model.exp = tmpModel.expExist;
						model.level = tmpModel.levelExist;
						UnityEngine.Debug.Log("Hero exp "+model.level+" "+model.exp);
						UserModel.getInstance().inventory.addInventer(model);
					} else {
						number = (long) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == PET_EXP) {
					// Unlike the other exp types, the level is read in both modes: [14, pet id,
					// level, exp, change], or [14, pet id, level, change].
					PetExpReward tmpModel = new PetExpReward();
					string nameItem = "Kinh Nghiệm";
					tmpModel.nameItem = nameItem;
					tmpModel.id = (int) common[i++];
					tmpModel.levelExist = (int) common[i++];
					PetModel model = (PetModel) DatabaseModel.getInstance().dataPet[tmpModel.id].ShallowCopy();
					tmpModel.imgId = model.imgId;
					tmpModel.rank = model.rank;
					if (!preview) {
						tmpModel.expExist = (long) common[i++];
						number = (long) common[i];
						model.exp = tmpModel.expExist;
						model.level = tmpModel.levelExist;
						UserModel.getInstance().inventory.addInventer(model);
					} else {
						number = (int) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == USER_ENERGY) {
					// Layout [15, held, change, countdown], or [15, change]; the held value
					// becomes the stamina count, and countDown is only kept on the reward.
					UserEnergyReward tmpModel = new UserEnergyReward();
					string nameItem = ScriptLocalization.Theluc;
					tmpModel.nameItem = nameItem;
					if (!preview) {
						tmpModel.numberExist = (long) common[i++];
						number = (long) common[i++];
						tmpModel.countDown = (long) common[i];
						UserModel.getInstance().mStamina.count = (int)tmpModel.numberExist;	
                        UnityEngine.Debug.Log(UserModel.getInstance().mStamina.count);
					} else {
						number = (long) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == PET_ENERGY) {
					// Layout [16, pet id, held, change], or [16, pet id, change] in preview.
					PetEnergyReward tmpModel = new PetEnergyReward();
					string nameItem = ScriptLocalization.Theluc;
					tmpModel.nameItem = nameItem;
					tmpModel.id = (int) common[i++];
					PetModel model =  (PetModel) DatabaseModel.getInstance().dataPet[tmpModel.id].ShallowCopy();
					tmpModel.imgId = model.imgId;

					tmpModel.rank = model.rank;
					if (!preview) {
						tmpModel.numberExist = (long) common[i++];
						number = (long) common[i];
						// The stamina is set on the player's own pet, when it is held.
						model = UserModel.getInstance().inventory.getPet(tmpModel.id) ?? model;
						model.stamina = tmpModel.numberExist;
					} else {
						number = (long) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == HERO) {
					// Layout [17, id] in both modes; i is not advanced because the id is the last
					// field, and a new hero enters the inventory at level 1.
					HeroReward tmpModel = new HeroReward();
					tmpModel.id = (int) common[i];
					HeroModel model =(HeroModel) DatabaseModel.getInstance().dataHero[tmpModel.id].ShallowCopy();
					tmpModel.imgId = model.imgId;

					tmpModel.rank = model.rank;
					if (!preview) {
						model.level = 1;
						UserModel.getInstance().inventory.addInventer(model);
					}
					lstModelIncrease.Add(tmpModel);
				} else if (modelType == ATOMIC) {
					// Layout [18, current, change], or [18, change]; the current value is passed
					// to SetAtomic as an int.
					AtomicReward tmpModel = new AtomicReward();
					tmpModel.nameItem = "Atomic";
					if(!preview) {
						tmpModel.currAtomic = (long) common[i++];
						number = (long) common[i];
						UserModel.getInstance().atomic.SetAtomic((int) tmpModel.currAtomic);
					} else {
						number = (long) common[i];
					}
					tmpModel.number = number;
					if (number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == ICON_AVATAR) {
					// Layout [19, avatar id] in both modes; the id doubles as imgId, and nothing
					// is applied to the player.
					IconAvatarReward tmpModel  = new IconAvatarReward();
					tmpModel.imgId = tmpModel.avatarId = (int) common[i];
					lstModelIncrease.Add(tmpModel);
				} else if (modelType == ITEM_GADGET) {
					// Same layout as bombs: non-preview [20, server id, catalog id, level],
					// preview without the server id.
					ItemGadgetReward tmpModel = new ItemGadgetReward();
					if(!preview) {
						tmpModel.id = (int) common[i++];
						tmpModel.imgId = (int) common[i++];
						tmpModel.levelExist = (int) common[i];
						ItemGadgetModel itemM = (ItemGadgetModel) DatabaseModel.getInstance().dataItemGadget[tmpModel.imgId].ShallowCopy();
						itemM.idItem = tmpModel.id;
						itemM.Level = tmpModel.levelExist;
						tmpModel.nameItem = itemM.itemName;
						tmpModel.rank = itemM.rank;
						tmpModel.desc = itemM.Desc;
						UserModel.getInstance().inventory.addInventer(itemM);
					} else {
						tmpModel.imgId = (int) common[i++];
						tmpModel.levelExist = (int) common[i];
						// Preview only reads the catalog entry, so it is used without a copy.
						ItemGadgetModel itemM = DatabaseModel.getInstance().dataItemGadget[tmpModel.imgId];
						tmpModel.nameItem = itemM.itemName;
						tmpModel.rank = itemM.rank;
						tmpModel.desc = itemM.Desc;
					}
					lstModelIncrease.Add(tmpModel);
				} else if (modelType == BOSS) {
					// Layout [21, held, change], or [21, change]; the held value is written to
					// UserModel.Boss.
					BossReward tmpModel  = new BossReward();
					if(!preview) {
						tmpModel.bossExist = (long) common[i++];
						tmpModel.number = (long) common[i];
						UserModel.getInstance().Boss =  tmpModel.bossExist;
					} else {
						tmpModel.number = (long) common[i];
					}
					if (tmpModel.number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == MEDAL) {
					// Same pattern as boss, written to UserModel.Medal.
					MedalReward tmpModel  = new  MedalReward();
					if(!preview) {
						tmpModel.medalExist = (long) common[i++];
						tmpModel.number = (long) common[i];
						UserModel.getInstance().Medal = tmpModel.medalExist;
					} else {
						tmpModel.number = (long) common[i];
					}
					if (tmpModel.number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == CLAN_MEDAL) {
					// Same pattern, written to the clan's medal total.
					ClanMedelReward tmpModel = new ClanMedelReward();
					if(!preview) {
						tmpModel.clanMedalExist =  (long) common[i++];
						tmpModel.number = (long) common[i];
						UserModel.getInstance().clan.medal = tmpModel.clanMedalExist;
					} else {
						tmpModel.number = (long) common[i];
					}
					if (tmpModel.number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == NUMBER_ATK) {
					// Layout [24, action id, held, change], or [24, action id, change] in preview.
					NumberAtkReward tmpModel = new NumberAtkReward();
					tmpModel.id = (int) common[i++];
					if(!preview) {
						tmpModel.numberAtkExist =  (long) common[i++];
						tmpModel.number = (long) common[i];
						// Ids 1, 2 and 3 select the gold hunting, boss and material attack counts;
						// other ids set none, yet updateInfo is still raised.
						if (tmpModel.id == 1) {
							UserModel.getInstance().actionSceneModel.actionGoldHunting.timesAttack = tmpModel.numberAtkExist;
						} else if (tmpModel.id == 2) {
							UserModel.getInstance().actionSceneModel.actionBoss.timesAttack = tmpModel.numberAtkExist;
						} else if (tmpModel.id == 3) {
							UserModel.getInstance().actionSceneModel.actionMaterial.timesAttack = tmpModel.numberAtkExist;
						}
						UserModel.getInstance().actionSceneModel.updateInfo = true;
					} else {
						tmpModel.number = (long) common[i];
					}
					if (tmpModel.number > 0)
						lstModelIncrease.Add(tmpModel);
				} else if (modelType == UPDATE_RANK_ID) {
					// Layout [25, rank id] in both modes; it changes the rank but adds no reward
					// to the list.
					int id = (int) common[i];
					// A current rank of 0 skips the effect; otherwise a larger new id queues
					// RANK_UP and a smaller one RANK_DOWN, so going from 3 to 5 queues RANK_UP.
					if(UserModel.getInstance().getRank() != 0) {
						UnityEngine.Debug.Log("Rank up "+UserModel.getInstance().getRank()+" "+id);
						if (UserModel.getInstance().getRank() < id) {
							UserModel.getInstance().eventEffect.lstEvent.Add(UserEventEffect.RANK_UP);
						} else if (UserModel.getInstance().getRank() > id){
							UserModel.getInstance().eventEffect.lstEvent.Add(UserEventEffect.RANK_DOWN);
						}
					} 
					UserModel.getInstance().SetRank(id);
				}
				else
					return lstModelIncrease;
			}
		} catch (Exception e) {
			return lstModelIncrease;
		}

		return lstModelIncrease;
	}
	/// <summary>
	/// Picks the catalog by proto.type, using the reward type codes, and looks imageId up in it.
	/// Most cases store a shallow copy, while 10 and 11 wrap the pet or avatar entry in a new
	/// fragment model. A type not listed leaves itemModel as the new ShopModel has it, and an
	/// exception falls back to a plain ItemModel with type -1. Count, VIP requirement, price, price
	/// type, sale-off and the given shopType are copied in every case.
	/// </summary>
	public static ShopModel parseModelFromProtoShop(com.proto.ProtoShop proto, int shopType) {
		int imgId = proto.imageId;
		ShopModel shopModel = new ShopModel();
		try {
			switch(proto.type) {
			case 3:
				shopModel.itemModel = DatabaseModel.getInstance().dataItemConsume[imgId].ShallowCopy();
				break;
			case 4:
				shopModel.itemModel = DatabaseModel.getInstance().dataSetAvatar[imgId].ShallowCopy();
				break;
			case 7:
				shopModel.itemModel = DatabaseModel.getInstance().dictBomb[imgId].ShallowCopy();
				break;
			case 8:
				shopModel.itemModel = DatabaseModel.getInstance().dictMaterial[imgId].ShallowCopy();
				break;
			case 9:
				shopModel.itemModel = DatabaseModel.getInstance().dataPetFood[imgId].ShallowCopy();
				break;
			case 10:
				shopModel.itemModel = new PetFragmentModel( DatabaseModel.getInstance().dataPet[imgId]);
				break;
			case 11:
				shopModel.itemModel = new AvatarFragmentModel( DatabaseModel.getInstance().dataSetAvatar[imgId]);
				break;
			case 12:
				shopModel.itemModel = DatabaseModel.getInstance().dataPet[proto.imageId].ShallowCopy();
				break;
			case 17:
				shopModel.itemModel = DatabaseModel.getInstance().dataHero[proto.imageId].ShallowCopy();
				break;
			case 20:
				shopModel.itemModel = DatabaseModel.getInstance().dataItemGadget[proto.imageId].ShallowCopy();
				break;
            case 26:
                shopModel.itemModel = DatabaseModel.getInstance().dictUfo[proto.imageId].ShallowCopy();
                break;
            case 27:
                shopModel.itemModel = DatabaseModel.getInstance().dictStone[proto.imageId].ShallowCopy();
                break;
			}
		} catch (Exception e) {
			shopModel.itemModel = new ItemModel();
		}
		shopModel.shopType = shopType;
		shopModel.shopNumber = proto.number;
		shopModel.vipRequired = proto.vipRequired;
		shopModel.price = proto.price;
		shopModel.priceType = proto.priceType;
		shopModel.saleOff = proto.saleoff;
		return shopModel;
	}

	/// <summary>
	/// Defaults: ids, type and count zero, rank 1, empty name and description. Subclass
	/// constructors call it and then set their own type code.
	/// </summary>
	protected void resetInfo() {
		id = 0;
		imgId = 0;
		type = 0;
		number = 0;
		rank = 1;
		nameItem = string.Empty;
		desc = string.Empty;
	}
}
/// <summary>
/// Hero level and exp after the reward, filled only outside preview.
/// </summary>
public class HeroExpReward: RewardModel {
	public int levelExist;
	public long expExist;
	public HeroExpReward() {
		resetInfo();
		type = HERO_EXP;
	}
}

/// <summary>
/// Level and star are filled from the record in both modes.
/// </summary>
public class PetReward: RewardModel {
	public int levelExist;
	public int starExist;
	public PetReward() {
		resetInfo();
		type = PET;
	}
}
/// <summary>
/// numberExist is the held fragment count, filled only outside preview.
/// </summary>
public class PetFragmentReward: RewardModel {
	public long numberExist;
	public PetFragmentReward() {
		resetInfo();
		type = PET_FRAGMENT;
	}
}
/// <summary>
/// The player's level and exp after the reward; preview leaves both at 0.
/// </summary>
public class ExpReward: RewardModel {
	public int levelExist;
	public long expExist;

	public ExpReward() {
		resetInfo();
		type = EXP;
	}
}

/// <summary>
/// numberExist is the trophy total passed to SetTrophy.
/// </summary>
public class TrophyReward: RewardModel {
	public long numberExist;
	public TrophyReward() {
		resetInfo();
		type = TROPHY;
	}
}
/// <summary>
/// numberExist is the gold total after the reward, and number is the change.
/// </summary>
public class GoldReward: RewardModel {
	public long numberExist;
	public GoldReward() {
		resetInfo();
		type = GOLD;
	}
}
/// <summary>
/// numberExist is the held count after the reward, filled only outside preview.
/// </summary>
public class ItemConsumeReward: RewardModel {
	public long numberExist;
	public ItemConsumeReward() {
		resetInfo();
		type = ITEM_CONSUME;
	}
}
/// <summary>
/// numberExist is the gem total passed to SetGem.
/// </summary>
public class GemReward: RewardModel {
	public long numberExist;
	public GemReward() {
		resetInfo();
		type = GEM;
	}
}
/// <summary>
/// levelExist is read in both modes from the record's third field.
/// </summary>
public class AvatarReward : RewardModel {
	public int levelExist;
	public AvatarReward() {
		resetInfo();
		type = AVATAR;
	}
}
/// <summary>
/// bombType comes from the catalog bomb; id is set only outside preview.
/// </summary>
public class BombReward : RewardModel {
	public int bombType;
	public int levelExist;
	public BombReward() {
		resetInfo();
		type = BOMB;
	}
}
/// <summary>
/// numberExist is the held pet food count, filled only outside preview.
/// </summary>
public class PetFoodReward: RewardModel {
	public long numberExist;
	public PetFoodReward() {
		resetInfo();
		type = PET_FOOD;
	}
}
/// <summary>
/// numberExist is the held stone count, filled only outside preview.
/// </summary>
public class StoneReward : RewardModel
{
    public long numberExist;
    public StoneReward()
    {
        resetInfo();
        type = STONE;
    }
}

/// <summary>
/// materialType is copied from the catalog material for display.
/// </summary>
public class MaterialReward: RewardModel {
	public long numberExist;
	public int materialType;
	public MaterialReward() {
		resetInfo();
		type = MATERIAL;
	}
}
/// <summary>
/// numberExist is the held avatar fragment count, filled only outside preview.
/// </summary>
public class AvatarFragmentReward : RewardModel {
	public int numberExist;
	public AvatarFragmentReward() {
		resetInfo();
		type = AVATAR_FRAGMENT;
	}
}
/// <summary>
/// levelExist is set in both modes, while expExist is set only outside preview.
/// </summary>
public class PetExpReward: RewardModel {
	public int levelExist;
	public long expExist;
	public PetExpReward() {
		resetInfo();
		type = PET_EXP;
	}
}
/// <summary>
/// countDown holds the record's last field and is set only outside preview.
/// </summary>
public class UserEnergyReward: RewardModel {
	public long numberExist;
	public long countDown;
	public UserEnergyReward() {
		resetInfo();
		type = USER_ENERGY;
	}
}
/// <summary>
/// numberExist is the stamina written to the pet.
/// </summary>
public class PetEnergyReward: RewardModel { 
	public long numberExist;
	public PetEnergyReward() {
		resetInfo();
		type = PET_ENERGY;
	}
}
/// <summary>
/// parseListReward fills only id, imgId and rank for this type.
/// </summary>
public class HeroReward: RewardModel {
	public HeroReward() {
		resetInfo();
		type = HERO;
	}
}

/// <summary>
/// currAtomic is the total passed to SetAtomic.
/// </summary>
public class AtomicReward: RewardModel {
	public long currAtomic;
	public AtomicReward() {
		resetInfo();
		type = ATOMIC;
	}
}

/// <summary>
/// avatarId equals imgId as parsed.
/// </summary>
public class IconAvatarReward: RewardModel {
	public int avatarId;
	public IconAvatarReward() {
		resetInfo();
		type = ICON_AVATAR;
	}
}
/// <summary>
/// levelExist is the gadget level, read in both modes.
/// </summary>
public class ItemGadgetReward: RewardModel { 
	public int levelExist;
	public ItemGadgetReward() {
		resetInfo();
		type = ITEM_GADGET;
	}
}
/// <summary>
/// Sets its own localized name and description, because parseListReward fills neither for this
/// type.
/// </summary>
public class BossReward: RewardModel {
	public long bossExist;
	public BossReward() { 
		resetInfo();
		type = BOSS;
		string nameItem = ScriptLocalization.Huyhieuboss;
		string desc = ScriptLocalization.Cothedanhboss;
		this.nameItem = nameItem;
		this.desc = desc;
	}
}
/// <summary>
/// Sets its own localized name and description, as the boss reward does.
/// </summary>
public class MedalReward: RewardModel {
	public long medalExist;
	public MedalReward() {
		resetInfo();
		type = MEDAL;
		string nameItem = ScriptLocalization.Huychuongxephang;
		string desc = ScriptLocalization.Nhanvaocuoimua;
		this.nameItem = nameItem;
		this.desc = desc;
	}
}
/// <summary>
/// clanMedalExist is the total written to the clan; no name is set.
/// </summary>
public class ClanMedelReward: RewardModel {
	public long clanMedalExist;
	public ClanMedelReward() {
		resetInfo();
		type = CLAN_MEDAL;
	}
}
/// <summary>
/// id picks the action (1 to 3), and numberAtkExist is the attack count written to it.
/// </summary>
public class NumberAtkReward: RewardModel {
	public long numberAtkExist;
	public NumberAtkReward() {
		resetInfo();
		type = NUMBER_ATK;
	}
}
