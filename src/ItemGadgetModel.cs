using System;

[Serializable]
public class ItemGadgetModel : ItemModel
{
	public const int LEVEL_MAX = 10;

	public int Level;
	// what the gadget adds to the hero's ranges (UserCharacterModel)
	public int addLength;
	public float addSpeed;
	public int addBoom;

	public ItemGadgetModel()
	{
		type = 20;
		number = 1;	// one held gadget, gone when sold
	}

	public bool IsMaxLevel
	{
		get { return Level >= LEVEL_MAX; }
	}

	public static long goldUpgrade(int level, int rank)
	{
		return 300L * level * rank;
	}
}
