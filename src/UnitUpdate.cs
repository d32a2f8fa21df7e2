/*
 * Holds shared integer codes for unit types, effects and bomb event statuses.
 */
using UnityEngine;

public class UnitUpdate {

	public static int TYPE_BOOM = 1;
	public static int TYPE_PLAYER = 2;
	public static int TYPE_BOSS = 3;
	public static int TYPE_JUMP = 4;
	
	public static int EFFECT_STATUS = 1;
	/// <summary>
	/// No initializer, so this is 0, as is BOMB_EXPLOSIVE.
	/// </summary>
	public static int EFFECT_MONEY;
	
	//For Boom
	public static int BOMB_EXPLOSIVE;
	public static int BOMB_THROW = 1;
	public static int BOMB_JUMP = 2;
	public static int BOMB_SET = 3;
	public static int BOMB_LENGTH = 4;
	public static int BOMB_BOSS_EXPLOSIVE = 100;
}
