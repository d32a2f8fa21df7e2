/// <summary>
/// An item lying on the map (avatar = [itemId]); hidden while a soft square covers it.
/// </summary>
public class Item : Unit
{
	public const int ITEM_BOMB = 1;
	public const int ITEM_FIRE = 2;
	public const int ITEM_SPEED = 3;
	public const int ITEM_GOLD = 4;
	public const int GOLD_POINT = 10;

	public int itemId;
	public bool hidden;

	public Item()
	{
		unitType = UnitUI.TYPE_ITEM;
	}

	public bool isCollect(Player p)
	{
		return !hidden && p != null && p.isAlive() && pos != null && MapData.getBlock(p.pos.x, p.pos.y).equals(MapData.getBlock(pos.x, pos.y));
	}
}
