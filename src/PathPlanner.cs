using System.Collections.Generic;
using SettlersEngine;

/// <summary>
/// Plans a computer player's way across the map (A* over its heat map).
/// </summary>
public class PathPlanner
{
	private AIPlayer m_pOwner;

	public PathPlanner(AIPlayer owner)
	{
		m_pOwner = owner;
	}

	/// <summary>
	/// From the player's square (left out) to target, or null.
	/// </summary>
	public LinkedList<Square> pathTo(MapPos target)
	{
		Square[,] heat = m_pOwner.getCachedHeatMap();
		MapPos from = m_pOwner.mGame.gamecore.map.getBlock(m_pOwner.mGame.gamecore.currentPlayer.pos);
		LinkedList<Square> path = new AStarWithWeight<Square, object>(heat).Search(new Point(from.x, from.y), new Point(target.x, target.y), null);
		if (path != null)
		{
			path.RemoveFirst();
		}
		return path;
	}
}
