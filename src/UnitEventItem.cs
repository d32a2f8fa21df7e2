/// <summary>
/// A player used a battle item (ItemUseModel id; value = how many are left) or picked one up
/// (Item id; value = gold points for ITEM_GOLD).
/// </summary>
public class UnitEventItem : UnitEvent
{
	public int playerId;
	public int itemId;
	public int value;
}
