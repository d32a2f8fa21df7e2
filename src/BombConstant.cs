using System;

/// <summary>
/// Game limits and level-up formulas shared by the equipment, pet, avatar, bomb and clan screens.
/// </summary>
public class BombConstant
{
	public const int LEVEL_USER_MAX = 100;
	public const int LEVEL_PET_MAX = 30;
	public const int STAR_PET_MAX = 5;
	public const int LEVEL_AVATAR_MAX = 10;
	public const int BOMB_LEVEL_MAX = 10;
	public const int UFO_POINT_MAX = 1000;
	public const long COST_GEM_CREATE_CLAN = 100;

	// exp needed to reach the given user level
	public static long ExpUserUpLevel(int level)
	{
		return 100L * level * level;
	}

	public static long ExpHeroUpLevel(int level)
	{
		return 50L * level * level;
	}

	// float, the callers divide by it for progress bars
	public static float ExpPetUpLevel(int level, int rank)
	{
		return 20f * level * (rank + 1);
	}

	public static int FragmentPetUpStar(int star, int rank)
	{
		return 10 * (star + 1) * rank;
	}

	public static int FragmentAvatarUpLevel(int level, int rank)
	{
		return 5 * (level + 1) * rank;
	}

	public static long GoldAvatarUpLevel(int rank, int level)
	{
		return 1000L * rank * level;
	}

	// chance of success in percent, lower for higher levels
	public static int PercentAvatarUpLevel(int level)
	{
		return Math.Max(100 - 10 * level, 10);
	}

	public static long GoldUpgradeBomb(int rank, int level)
	{
		return 500L * rank * level;
	}
}
