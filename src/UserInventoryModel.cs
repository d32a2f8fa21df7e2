using System.Collections.Generic;

/// <summary>
/// The player's items (UserModel.inventory), by type code (RewardModel codes) and then by idItem.
/// Getters hand out the stored objects, so callers may change counts in place.
/// </summary>
public class UserInventoryModel
{
	public Dictionary<int, Dictionary<int, ItemModel>> dicInventory = new Dictionary<int, Dictionary<int, ItemModel>>();

	// adds the item, or replaces the one of the same type and id
	public void addInventer(ItemModel item)
	{
		Dictionary<int, ItemModel> dic;
		if (!dicInventory.TryGetValue(item.type, out dic)) {
			dic = new Dictionary<int, ItemModel>();
			dicInventory.Add(item.type, dic);
		}
		dic[item.idItem] = item;
	}

	// items counted (stacks, and bombs and gadgets one each): one at 0 is kept but not listed
	private static bool isStack(int type)
	{
		return type == RewardModel.ITEM_CONSUME || type == RewardModel.MATERIAL || type == RewardModel.PET_FOOD
			|| type == RewardModel.PET_FRAGMENT || type == RewardModel.AVATAR_FRAGMENT || type == RewardModel.STONE
			|| type == RewardModel.BOMB || type == RewardModel.ITEM_GADGET;
	}

	public List<ItemModel> getListItem(int type)
	{
		List<ItemModel> listItem = new List<ItemModel>();
		Dictionary<int, ItemModel> dic;
		if (dicInventory.TryGetValue(type, out dic)) {
			foreach (ItemModel item in dic.Values) {
				if (!isStack(type) || item.number > 0) {
					listItem.Add(item);
				}
			}
		}
		return listItem;
	}

	// the items of a type that are not worn now
	public List<ItemModel> getListItemIgnoreUsed(int type)
	{
		List<ItemModel> listItem = getListItem(type);
		listItem.RemoveAll(item => item.checkUsing());
		return listItem;
	}

	public List<object> getListItemPool(int type, bool ignoreUsed = false)
	{
		List<ItemModel> listItem = ignoreUsed ? getListItemIgnoreUsed(type) : getListItem(type);
		return new List<object>(listItem);
	}

	// the battle items that can be put in a room slot
	public List<ItemModel> getListItemEquip()
	{
		List<ItemModel> listItem = getListItem(RewardModel.ITEM_CONSUME);
		listItem.RemoveAll(item => !(item is ItemConsumeModel) || ((ItemConsumeModel)item).equip != 1);
		return listItem;
	}

	// the costumes of one hero
	public List<ItemModel> GetListAvatarByCharacter2(int characterId)
	{
		List<ItemModel> listItem = getListItem(RewardModel.AVATAR);
		listItem.RemoveAll(item => item.character != characterId);
		return listItem;
	}

	private ItemModel find(int type, int id)
	{
		Dictionary<int, ItemModel> dic;
		ItemModel item = null;
		if (dicInventory.TryGetValue(type, out dic)) {
			dic.TryGetValue(id, out item);
		}
		return item;
	}

	public ItemModel getItem(int id)
	{
		return find(RewardModel.ITEM_CONSUME, id);
	}

	public AvatarModel getAvatar(int id)
	{
		return find(RewardModel.AVATAR, id) as AvatarModel;
	}

	public AvatarFragmentModel getAvatarFragment(int id)
	{
		return find(RewardModel.AVATAR_FRAGMENT, id) as AvatarFragmentModel;
	}

	public HeroModel getHero(int id)
	{
		return find(RewardModel.HERO, id) as HeroModel;
	}

	public PetModel getPet(int id)
	{
		return find(RewardModel.PET, id) as PetModel;
	}

	public PetFragmentModel getPetFragment(int id)
	{
		return find(RewardModel.PET_FRAGMENT, id) as PetFragmentModel;
	}

	public PetFoodModel getPetFood(int id)
	{
		return find(RewardModel.PET_FOOD, id) as PetFoodModel;
	}

	public StoneModel getStone(int id)
	{
		return find(RewardModel.STONE, id) as StoneModel;
	}

	public ItemGadgetModel getItemGadget(int id)
	{
		return find(RewardModel.ITEM_GADGET, id) as ItemGadgetModel;
	}

	public MaterialModel getMaterial(int id)
	{
		return find(RewardModel.MATERIAL, id) as MaterialModel;
	}
}
