/*
 * Holds the battle state of one unit, a player or a monster told apart by unitType, which the game
 * core and the computer players read and change. This state covers health, speed, bomb limits,
 * items, and timed effects kept as bits in status. The drawn side is reached through
 * playerControl.
 */
using System.Collections.Generic;

/// <summary>
/// A player or a monster of a battle.
/// </summary>
public class Player : Unit
{
	public const int TYPE_PLAYER = UnitUI.TYPE_PLAYER;

	// status bits (timed effects of skills)
	public const int EFFECT_INVISIBLE = 1;
	/// <summary>
	/// Each effect is its own power of two, so several can be on at once in status, and hasEffect
	/// tests one with a bitwise and.
	/// </summary>
	public const int EFFECT_RADA = 2;
	public const int EFFECT_MAGNIFY = 4;
	public const int EFFECT_ANTI_RADA = 8;
	public const int EFFECT_BOMB_INVISIBLE = 16;
	public const int EFFECT_ANTI_BOMB_INVISIBLE = 32;
	public const int EFFECT_SPEED = 64;

	public PlayerController playerControl;
	public string screenName = string.Empty;
	public int ownerId;
	public PlayerAvatar mAvatar = new PlayerAvatar();
	public bool isZombie;
	public bool isReady;
	public int teamId;
	public float currHp;
	public float maxHp;
	public float damage;
	public float speed = BoomConfig.startSpeed;
	public int numberBoom = 1;
	public int bombLength = 1;
	public Pos cur_state_pos;
	public List<BombUI> lstBoomPre = new List<BombUI>();
	public float currentSpeed;
	public float speedBlink = 0.5f;
	public float speedConveyor = 1f;
	public List<GameInput> inputs = new List<GameInput>();
	public int direction = PlayerController.DOWN;
	public Dictionary<int, int> lstItem = new Dictionary<int, int>();

	public int status;
	public Dictionary<int, float> effectEnd = new Dictionary<int, float>();
	/// <summary>
	/// Last input the server has applied (its ack); appliedSeq: last input applied to cur_state_pos.
	/// </summary>
	public int lastSeq;
	public int appliedSeq;
	public Pos server_pos;
	public bool hasCorrection;
	public int bombActive;

	public Player(int type)
	{
		unitType = type;
	}

	public bool isAlive()
	{
		// Health at exactly 0 counts as dead.
		return currHp > 0;
	}

	public bool hasEffect(int effect)
	{
		return (status & effect) != 0;
	}

	public bool canPutBomb(int x, int y)
	{
		// Bombs counted in bombActive and those in lstBoomPre both use up numberBoom. Example:
		// with numberBoom 2, one active bomb and one entry in lstBoomPre, no more can be placed.
		return isAlive() && bombActive + lstBoomPre.Count < numberBoom;
	}

	public float getSpeedMax()
	{
		// The speed effect adds a flat 1 to the base speed instead of scaling it, e.g. 3 becomes
		// 4.
		return hasEffect(EFFECT_SPEED) ? speed + 1f : speed;
	}
}
