using System;

/// <summary>
/// Battle items a player takes into an item-mode battle (ProtoPlayerInfo.aItem).
/// </summary>
[Serializable]
public class ItemUseModel
{
	public const int ITEM_TNT = 101;
	public const int ITEM_DRILL = 102;
	public const int ITEM_POWER_UP = 103;
	public const int ITEM_CURE = 104;
	public const int ITEM_REVIVAL = 105;
}
