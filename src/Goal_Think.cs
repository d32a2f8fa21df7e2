using System.Collections.Generic;

/// <summary>
/// The computer player's mind: out of the fire first, then to an item near, a bomb at a soft square
/// or an opponent next to it, else on to the nearest soft square or toward an opponent.
/// </summary>
public class Goal_Think
{
	public const string GOAL_ESCAPE = "escape";
	public const string GOAL_ITEM = "item";
	public const string GOAL_EXPLORE = "explore";
	public const string GOAL_ATTACK = "attack";

	private AIPlayer m_pOwner;
	private MapPos lastAt = new MapPos(-1, -1);
	private int stuck;

	public Goal_Think(AIPlayer owner)
	{
		m_pOwner = owner;
	}

	public void Process()
	{
		AIPlayer bot = m_pOwner;
		GameState core = bot.mGame.gamecore;
		if (!core.currentPlayer.isAlive())
		{
			bot.clearPath();
			return;
		}
		Square[,] heat = bot.getCachedHeatMap();
		MapPos at = core.map.getBlock(core.currentPlayer.pos);
		if (core.map.getSquare(at) == null)
		{
			return;
		}
		// a path it cannot follow (blocked on the way) is dropped after a while
		stuck = at.equals(lastAt) && bot.path != null ? stuck + 1 : 0;
		lastAt = at;
		if (stuck > 45)
		{
			bot.clearPath();
			bot.currentGoal = string.Empty;
			stuck = 0;
		}
		if (heat[at.x, at.y].type == Square.TYPE_HEAT)
		{
			if (bot.currentGoal != GOAL_ESCAPE || bot.path == null)
			{
				bot.clearPath();
				bot.path = PathUtil.findPathToSafe(at, heat);
				bot.currentGoal = GOAL_ESCAPE;
			}
			return;
		}
		if (bot.currentGoal == GOAL_ESCAPE)
		{
			bot.clearPath();
			bot.currentGoal = string.Empty;
		}
		if (bot.path != null)
		{
			return;
		}
		bot.justPutBombToExplore = false;
		if (markItems(core, heat))
		{
			LinkedList<Square> toItem = safe(PathUtil.findPathToItem(at, heat));
			if (toItem != null && toItem.Count > 0 && toItem.Count <= 10)
			{
				bot.path = toItem;
				bot.currentGoal = GOAL_ITEM;
				return;
			}
		}
		if ((nextToSoft(heat, at) || opponentInFire(at)) && core.currentPlayer.canPutBomb(at.x, at.y))
		{
			// only with a way out of its own fire
			Bomb test = new Bomb();
			test.pos = core.map.getUnit(at);
			test.length = core.currentPlayer.bombLength;
			PathUtil.markBlast(core, heat, test);
			if (PathUtil.findPathToSafe(at, heat) != null)
			{
				bot.GetSteering().wantBomb = true;
				bot.justPutBombToExplore = true;
				return;
			}
			heat = bot.getCachedHeatMap();
		}
		LinkedList<Square> path = PathUtil.findPathToSoft(at, heat);
		if (path != null && path.Count > 1)
		{
			path.RemoveLast();
			bot.path = safe(path);
			bot.currentGoal = GOAL_EXPLORE;
			return;
		}
		Player opponent = bot.getOnePlayer();
		if (opponent != null)
		{
			bot.path = safe(bot.GetPathPlanner().pathTo(bot.getSquareOtherPlayer(opponent).mPos));
			bot.currentGoal = GOAL_ATTACK;
		}
	}

	/// <summary>
	/// The items still to pick up (visible ones) into the heat map.
	/// </summary>
	static bool markItems(GameState core, Square[,] heat)
	{
		bool any = false;
		for (int i = 0; i < core.lstItem.Count; i++)
		{
			Item item = core.getUnit(core.lstItem[i]) as Item;
			if (item != null && !item.hidden)
			{
				MapPos p = core.map.getBlock(item.pos);
				heat[p.x, p.y].aItem.Add(item);
				any = true;
			}
		}
		return any;
	}

	/// <summary>
	/// A way through no fire to come (else it waits where it is safe).
	/// </summary>
	static LinkedList<Square> safe(LinkedList<Square> path)
	{
		if (path != null)
		{
			foreach (Square square in path)
			{
				if (square.type == Square.TYPE_HEAT)
				{
					return null;
				}
			}
		}
		return path;
	}

	static bool nextToSoft(Square[,] heat, MapPos at)
	{
		int[] dirs = { 0, -1, 1, 0, 0, 1, -1, 0 };
		for (int i = 0; i < dirs.Length; i += 2)
		{
			int x = at.x + dirs[i];
			int y = at.y + dirs[i + 1];
			if (x >= 0 && y >= 0 && x < heat.GetLength(0) && y < heat.GetLength(1) && heat[x, y].type == Square.TYPE_SQUARE_SOFT)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A live opponent in line within the player's fire length.
	/// </summary>
	bool opponentInFire(MapPos at)
	{
		List<Player> others = m_pOwner.getListOtherPlayers();
		int length = m_pOwner.mGame.gamecore.currentPlayer.bombLength;
		for (int i = 0; i < others.Count; i++)
		{
			if (!others[i].isAlive())
			{
				continue;
			}
			MapPos p = m_pOwner.mGame.gamecore.map.getBlock(others[i].pos);
			if ((p.x == at.x && System.Math.Abs(p.y - at.y) <= length) || (p.y == at.y && System.Math.Abs(p.x - at.x) <= length))
			{
				return true;
			}
		}
		return false;
	}
}
