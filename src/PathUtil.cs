using System.Collections.Generic;
using SettlersEngine;

/// <summary>
/// Grid searches of the computer player over its heat map (Square.NodeType tells the kinds).
/// </summary>
public class PathUtil
{
	public const int NODE_NONE = 0;
	public const int NODE_HEAT = 1;
	public const int NODE_ITEM = 2;
	public const int NODE_SOFT = 3;
	public const int NODE_SAFE = 4;

	/// <summary>
	/// Copies the map into heat and marks every square a bomb's fire will reach as Square.TYPE_HEAT.
	/// </summary>
	public static void buildHeatMap(GameState g, Square[,] heat)
	{
		Square[,] map = g.map.getMap();
		for (int x = 0; x < heat.GetLength(0); x++)
		{
			for (int y = 0; y < heat.GetLength(1); y++)
			{
				Square s = map[x, y];
				Square h = heat[x, y];
				h.id = s.id;
				h.type = s.type;
				h.mPos.x = s.mPos.x;
				h.mPos.y = s.mPos.y;
				h.pos = s.pos;
				h.aItem.Clear();
				h.aBomb.Clear();
				h.aBomb.AddRange(s.aBomb);
			}
		}
		foreach (Unit u in g.lstUnit.Values)
		{
			if (u is Bomb && !((Bomb)u).exploded)
			{
				markBlast(g, heat, (Bomb)u);
			}
		}
		if (g.currentPlayer != null)
		{
			for (int i = 0; i < g.currentPlayer.lstBoomPre.Count; i++)
			{
				if (g.currentPlayer.lstBoomPre[i].mBomb != null)
				{
					markBlast(g, heat, g.currentPlayer.lstBoomPre[i].mBomb);
				}
			}
		}
	}

	/// <summary>
	/// Marks b's square and the squares its fire reaches.
	/// </summary>
	public static void markBlast(GameState g, Square[,] heat, Bomb b)
	{
		MapPos c = g.map.getBlock(b.pos);
		if (g.map.getSquare(c) == null)
		{
			return;
		}
		heat[c.x, c.y].type = Square.TYPE_HEAT;
		if (!heat[c.x, c.y].aBomb.Contains(b))
		{
			heat[c.x, c.y].aBomb.Add(b);
		}
		int[] dirs = { 0, -1, 1, 0, 0, 1, -1, 0 };
		for (int d = 0; d < dirs.Length; d += 2)
		{
			for (int i = 1; i <= b.length; i++)
			{
				Square s = g.map.getSquare(c.x + dirs[d] * i, c.y + dirs[d + 1] * i);
				if (s == null || !s.walkAbles())
				{
					break;
				}
				heat[s.mPos.x, s.mPos.y].type = Square.TYPE_HEAT;
			}
		}
	}

	static LinkedList<Square> search(MapPos from, Square[,] heat, int nodeType)
	{
		LinkedList<Square> path = new BFS<Square, object>(heat).Search(new Point(from.x, from.y), null, nodeType);
		if (path.Count == 0)
		{
			return null;
		}
		path.RemoveFirst();
		return path;
	}

	/// <summary>
	/// The paths leave out the square they start from.
	/// To a square holding an item (Square.aItem), or null.
	/// </summary>
	public static LinkedList<Square> findPathToItem(MapPos from, Square[,] heat)
	{
		return search(from, heat, NODE_ITEM);
	}

	/// <summary>
	/// Out of the fire, to a free square no bomb reaches.
	/// </summary>
	public static LinkedList<Square> findPathToSafe(MapPos from, Square[,] heat)
	{
		return search(from, heat, NODE_SAFE);
	}

	/// <summary>
	/// To a soft square (the last square of the path).
	/// </summary>
	public static LinkedList<Square> findPathToSoft(MapPos from, Square[,] heat)
	{
		return search(from, heat, NODE_SOFT);
	}
}
