using System;

/// <summary>
/// A consumable item; the constants are catalogue ids (Pack/Database/database, table itemConsume).
/// </summary>
[Serializable]
public class ItemConsumeModel : ItemModel
{
	public const int CHANGE_NAME = 1;
	public const int CHEST_GOLD = 2;
	public const int KEY_GOLD = 3;
	public const int EGG = 4;
	public const int BOX_CLOTHING = 5;
	public const int BOX_BOMB = 6;
	public const int BOX_MYSTIQUE = 7;
	public const int BOX_GIFT_MARRY = 8;
	public const int LOA = 9;
	public const int GEM_OMEGA = 10;
	public const int TRANS_LEVEL_BOMB = 11;
	public const int TRANS_LEVEL_GADGET = 12;
	public const int LUCKY_STONE = 13;

	// 0 cannot be used from the inventory, 1 one at a time, -1 also in batches
	public int use;
	// 1 = a battle item that can be put in a room slot
	public int equip;

	public ItemConsumeModel()
	{
		type = 3;
	}
}
