/*
 * A stone item tagged type 27, whose getPoint is its hp plus atk.
 */
using System;

[Serializable]
public class StoneModel : ItemModel
{
	public int hp;
	public int atk;

	public StoneModel()
	{
		type = 27;
	}

	public new StoneModel ShallowCopy()
	{
		return (StoneModel)this.MemberwiseClone();
	}

	public long getPoint()
	{
		return hp + atk;
	}
}
