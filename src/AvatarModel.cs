/*
 * A costume item (type 4) whose hp and attack grow linearly with its level.
 */
using System;

[Serializable]
public class AvatarModel : ItemModel
{
	public int level;
	public int hp;
	public int atk;
	public int sHp;
	public int sAtk;

	public AvatarModel()
	{
		type = 4;
	}

	/// <summary>
	/// For example, hp 100, sHp 20 and level 3 give a total of 160.
	/// </summary>
	public int getTotalHp()
	{
		return hp + sHp * level;
	}

	public int getTotalAtk()
	{
		return atk + sAtk * level;
	}
}
