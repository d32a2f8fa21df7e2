// ItemModel.type codes as the inventory tabs name them
public enum ItemType
{
	ITEM_TYPE_CONSUME = RewardModel.ITEM_CONSUME,
	ITEM_TYPE_EQUIP = RewardModel.ITEM_CONSUME,
	BOMB = RewardModel.ITEM_CONSUME,
	MATERIA = RewardModel.MATERIAL,
	CHECK_IN_REWARD = RewardModel.PET_FOOD,
	BATTERY = RewardModel.PET_FRAGMENT,
	FOOT = RewardModel.AVATAR_FRAGMENT,
	STONE = RewardModel.STONE
}
