using System;

[Serializable]
public class PetFoodModel : ItemModel
{
	// exp one food gives
	public long exp;

	public PetFoodModel()
	{
		type = 9;
	}
}
