// a row of a shop (or of the sell list)
public class ShopModel
{
	public ItemModel itemModel;
	public int shopType;
	public long shopNumber;
	public int vipRequired;
	public long price;
	public int priceType;
	public float saleOff;
	public long numberUsedToShow;
	public int levelToShow;

	public ShopModel()
	{
	}

	public ShopModel(int type, ItemModel item)
	{
		shopType = type;
		itemModel = item;
		price = item.price;
		priceType = item.priceType;
	}
}
