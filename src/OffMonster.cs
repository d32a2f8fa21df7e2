/*
 * Moves one monster each time processMonster is called with the battle clock. It picks a direction
 * when it has none or its turn time has passed, then advances by speed times the elapsed time
 * through GameState.movePos. It mirrors the result on its PlayerController when one is attached.
 * Then, if at least a second has passed since its last hit, it damages every living player
 * standing on its square.
 */
using UnityEngine;

/// <summary>
/// A monster (offline battle; GameState.serverUpdate on the server): it wanders the free squares,
/// turning now and then or when blocked, and hurts the players it touches (once a second).
/// </summary>
public class OffMonster
{
	public Player mMonster;
	private GameState mCore;
	private int key;
	private float lastTime = -1f;
	private float timeTurn;
	private float timeHit = -1f;

	public OffMonster(Player monster, GameState core)
	{
		mMonster = monster;
		mCore = core;
	}

	public void processMonster(float time)
	{
		if (!mMonster.isAlive())
		{
			return;
		}
		// The first call only records the clock (dt 0), so the monster does not leap by the whole
		// time value.
		float dt = lastTime < 0f ? 0f : time - lastTime;
		lastTime = time;
		if (key == 0 || time >= timeTurn)
		{
			turn(time);
		}
		Pos before = mMonster.pos.clone();
		mCore.movePos(mMonster.pos, key, mMonster.speed * dt);
		// A real step that left the position unchanged means the way is blocked. Setting key to 0
		// makes the next call choose a new direction at once.
		if (dt > 0f && before.x == mMonster.pos.x && before.y == mMonster.pos.y)
		{
			key = 0;
		}
		mMonster.cur_state_pos = mMonster.pos;
		if (key != 0)
		{
			mMonster.direction = key;
		}
		if (mMonster.playerControl != null)
		{
			ActPlayerMove move = new ActPlayerMove();
			move.posMove = mMonster.pos.clone();
			move.direction = mMonster.direction;
			move.isMoving = key != 0;
			mMonster.playerControl.movePlayer(move);
		}
		if (time - timeHit < 1f)
		{
			return;
		}
		for (int i = 0; i < mCore.lstPlayerId.Count; i++)
		{
			Player player = mCore.getUnit(mCore.lstPlayerId[i]) as Player;
			if (player != null && player.unitType == UnitUI.TYPE_PLAYER && player.isAlive() && mCore.map.getBlock(player.pos).equals(mCore.map.getBlock(mMonster.pos)))
			{
				// One timestamp covers all players hit in this call, so several players on the
				// same square are hit together and then all wait a second.
				timeHit = time;
				player.currHp -= mMonster.damage;
				if (player.playerControl != null)
				{
					player.playerControl.hit();
					if (player.currHp <= 0f)
					{
						player.playerControl.die();
					}
				}
			}
		}
	}

	/// <summary>
	/// A free way out of its square, picked at random.
	/// </summary>
	void turn(float time)
	{
		// A direction is kept for 1 to 3 seconds. The search starts at a random side and takes the
		// first walkable one, leaving key 0 when all four are blocked.
		timeTurn = time + Random.Range(1f, 3f);
		MapPos at = mCore.map.getBlock(mMonster.pos);
		int[] keys = { PlayerController.UP, PlayerController.DOWN, PlayerController.LEFT, PlayerController.RIGHT };
		int[] dx = { 0, 0, -1, 1 };
		int[] dy = { -1, 1, 0, 0 };
		int first = Random.Range(0, 4);
		key = 0;
		for (int i = 0; i < 4; i++)
		{
			int k = (first + i) % 4;
			if (mCore.canWalk(at.x + dx[k], at.y + dy[k]))
			{
				key = keys[k];
				return;
			}
		}
	}
}
