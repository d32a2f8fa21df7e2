/*
 * Hero item (type 17) whose hp and atk grow linearly with level, with length, speed and boom as
 * min/max pairs, and a stored costume that falls back to the default avatar.
 */
using System;

[Serializable]
public class HeroModel : ItemModel
{
	public long exp;
	public int level;
	public int hp;
	public int atk;
	public int sHp;
	public int sAtk;
	public string nameSkill;
	public string descSkill;
	public int length_min;
	public int length_max;
	public float speed_min;
	public float speed_max;
	public int boom_min;
	public int boom_max;
	public int avatarIdDef;
	// costume the hero wore when the player last switched away from it
	private int lastAvatar;

	public HeroModel()
	{
		type = 17;
	}

	public int getTotalHp()
	{
		// Example: hp 100, sHp 10 and level 5 give 150.
		return hp + sHp * level;
	}

	public int getTotalAtk()
	{
		return atk + sAtk * level;
	}

	public void setLastAvatar(int avatarId)
	{
		lastAvatar = avatarId;
	}

	public int getLastAvatar()
	{
		// A lastAvatar of zero or less yields avatarIdDef.
		return lastAvatar > 0 ? lastAvatar : avatarIdDef;
	}
}
