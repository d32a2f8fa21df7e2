/*
 * A* over a grid, moving four ways. The constructor wraps each grid cell in a PathNode once, and
 * Search runs over those shared nodes with per-call open, closed and came-from arrays and a
 * PriorityQueue compared by F. By default every step costs 1 and the estimate is the Manhattan
 * distance. Subclasses can change both by overriding Heuristic and NeighborDistance.
 */
using System;
using System.Collections.Generic;

namespace SettlersEngine
{
	/// <summary>
	/// A* over a grid of walkable cells, four ways; subclasses choose the costs.
	/// </summary>
	public class SpatialAStar<TPathNode, TUserContext> where TPathNode : IPathNode<TUserContext>
	{
		protected class PathNode : IComparer<PathNode>, IIndexedObject
		{
			/// <summary>
			/// This instance serves only as the queue's comparer; its coordinates and cell are not
			/// used.
			/// </summary>
			public static readonly PathNode Comparer = new PathNode(0, 0, default(TPathNode));

			public TPathNode UserContext;
			public double G;
			public double H;
			public double F;
			public int X;
			public int Y;
			public int Index { get; set; }

			public PathNode(int inX, int inY, TPathNode inUserContext)
			{
				X = inX;
				Y = inY;
				UserContext = inUserContext;
			}

			public int Weight()
			{
				return UserContext.Weight();
			}

			public bool IsWalkable(TUserContext inContext)
			{
				return UserContext.IsWalkable(inContext);
			}

			/// <summary>
			/// Nodes are ordered by F alone, with no second key for ties.
			/// </summary>
			public int Compare(PathNode x, PathNode y)
			{
				return x.F.CompareTo(y.F);
			}
		}

		private PathNode[,] m_SearchSpace;
		private int Width;
		private int Height;

		public SpatialAStar(TPathNode[,] inGrid)
		{
			Width = inGrid.GetLength(0);
			Height = inGrid.GetLength(1);
			m_SearchSpace = new PathNode[Width, Height];
			for (int x = 0; x < Width; x++)
			{
				for (int y = 0; y < Height; y++)
				{
					// Every cell must be set, and a null cell throws.
					if (inGrid[x, y] == null)
					{
						throw new ArgumentNullException();
					}
					m_SearchSpace[x, y] = new PathNode(x, y, inGrid[x, y]);
				}
			}
		}

		protected virtual double Heuristic(PathNode inStart, PathNode inEnd)
		{
			return Math.Abs(inStart.X - inEnd.X) + Math.Abs(inStart.Y - inEnd.Y);
		}

		protected virtual double NeighborDistance(PathNode inStart, PathNode inEnd)
		{
			return 1;
		}

		/// <summary>
		/// The cells from start to end (both in), or null when end cannot be reached. The end cell
		/// itself need not be walkable.
		/// </summary>
		public LinkedList<TPathNode> Search(Point inStartNode, Point inEndNode, TUserContext inUserContext)
		{
			PathNode start = m_SearchSpace[inStartNode.X, inStartNode.Y];
			PathNode end = m_SearchSpace[inEndNode.X, inEndNode.Y];
			if (start == end)
			{
				LinkedList<TPathNode> one = new LinkedList<TPathNode>();
				one.AddLast(start.UserContext);
				return one;
			}
			// These arrays are new on each call, while G, H and F live on the shared nodes. A
			// node's values are written whenever it is first opened in this search, so values left
			// from an earlier search are never read.
			bool[,] closed = new bool[Width, Height];
			bool[,] open = new bool[Width, Height];
			PathNode[,] cameFrom = new PathNode[Width, Height];
			PriorityQueue<PathNode> openSet = new PriorityQueue<PathNode>(PathNode.Comparer, Width + Height);
			start.G = 0;
			start.H = Heuristic(start, end);
			start.F = start.H;
			openSet.Push(start);
			open[start.X, start.Y] = true;
			// These are offset pairs (dx, dy): (0,-1), (-1,0), (1,0), (0,1).
			int[] dirs = { 0, -1, -1, 0, 1, 0, 0, 1 };
			while (openSet.Count > 0)
			{
				PathNode x = openSet.Pop();
				if (x == end)
				{
					LinkedList<TPathNode> path = new LinkedList<TPathNode>();
					// The walk goes back along cameFrom from end. The entry for start stays null
					// because start is closed before any neighbour is looked at, which ends the
					// loop. From (0,0) to (2,0) on an open grid this gives (0,0), (1,0), (2,0).
					for (PathNode n = end; n != null; n = cameFrom[n.X, n.Y])
					{
						path.AddFirst(n.UserContext);
					}
					return path;
				}
				open[x.X, x.Y] = false;
				closed[x.X, x.Y] = true;
				for (int i = 0; i < dirs.Length; i += 2)
				{
					int nx = x.X + dirs[i];
					int ny = x.Y + dirs[i + 1];
					if (nx < 0 || ny < 0 || nx >= Width || ny >= Height || closed[nx, ny])
					{
						continue;
					}
					PathNode y = m_SearchSpace[nx, ny];
					// end is let in even when it is not walkable, so a path can lead onto a
					// blocked target.
					if (y != end && !y.IsWalkable(inUserContext))
					{
						continue;
					}
					double g = x.G + NeighborDistance(x, y);
					if (!open[nx, ny])
					{
						cameFrom[nx, ny] = x;
						y.G = g;
						y.H = Heuristic(y, end);
						y.F = g + y.H;
						open[nx, ny] = true;
						openSet.Push(y);
					}
					else if (g < y.G)
					{
						// This is a shorter route to a cell still in the queue: it is re-pointed,
						// its G and F are lowered, and openSet.Update is called with it.
						cameFrom[nx, ny] = x;
						y.G = g;
						y.F = g + y.H;
						openSet.Update(y);
					}
				}
			}
			// The queue ran dry without reaching end.
			return null;
		}
	}
}
