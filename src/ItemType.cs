/// <summary>
/// ItemModel.type codes as the inventory tabs name them (same codes as RewardModel).
/// </summary>
public enum ItemType
{
	ITEM_TYPE_CONSUME = 3,
	ITEM_TYPE_EQUIP = 3,
	BOMB = 3,
	MATERIA = 8,
	CHECK_IN_REWARD = 9,
	BATTERY = 10,
	FOOT = 11,
	STONE = 27
}
