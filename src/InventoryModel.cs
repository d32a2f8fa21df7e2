/// <summary>
/// An ItemModel subtype with no members of its own; it uses every ItemModel field as is.
/// </summary>
public class InventoryModel : ItemModel {
	public InventoryModel() {
		
	}
}
