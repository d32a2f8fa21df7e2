// fragments of a pet; number is how many the player holds
public class PetFragmentModel : ItemModel
{
	public PetFragmentModel(PetModel pet)
	{
		type = 10;
		idItem = pet.idItem;
		imgId = pet.imgId;
		rank = pet.rank;
		itemName = pet.itemName;
		Desc = pet.Desc;
	}
}
