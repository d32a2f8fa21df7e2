// fragments of a costume; number is how many the player holds
public class AvatarFragmentModel : ItemModel
{
	public AvatarFragmentModel(AvatarModel avatar)
	{
		type = 11;
		idItem = avatar.idItem;
		imgId = avatar.imgId;
		rank = avatar.rank;
		character = avatar.character;
		itemName = avatar.itemName;
		Desc = avatar.Desc;
	}
}
