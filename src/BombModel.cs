using System;

[Serializable]
public class BombModel : ItemModel
{
	// flame prefab id of each bomb type (element)
	public static int[] imgExplosive = new int[] { 1, 1, 2, 3, 4, 5 };

	public int bombType;
	public int level;

	public BombModel()
	{
		type = 7;
		number = 1;	// one held bomb, gone when sold
	}

	public bool IsMaxLevel
	{
		get { return level >= BombConstant.BOMB_LEVEL_MAX; }
	}
}
