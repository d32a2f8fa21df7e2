/*
 * Specialises SpatialAStar's cost functions, while Point supplies integer grid coordinates.
 */
using System;
using UnityEngine;
using System.Linq;

namespace SettlersEngine
{
	//@brief An A* Algorithm implementation.  Can be used to find the shortest path from A to B.
	public class AStarWithWeight<TPathNode, TUserContext> : SpatialAStar<TPathNode, TUserContext>
		where TPathNode : IPathNode<TUserContext>
	{
		public AStarWithWeight(TPathNode[,] inGrid) : base(inGrid)	{
		}
		
		/// The heuristic we use is the Euclidean distance plus the weight of the start node.
		protected override double Heuristic(PathNode inStart, PathNode inEnd)
		{
			// Euclidean distance plus the weight of the node being left. Example: adjacent cells
			// with a start weight of 3 give 1 + 3 = 4.
			double val = Math.Sqrt((inStart.X - inEnd.X) * (inStart.X - inEnd.X) + (inStart.Y - inEnd.Y) * (inStart.Y - inEnd.Y));
			val += inStart.Weight(); //inStart la the node bat dau xet
			return val;
		}
		
		/// The distance between two neighbors is given by the heuristic.
		protected override double NeighborDistance(PathNode inStart, PathNode inEnd)
		{
			// Step cost uses the same formula, so the weight of every node passed through adds to
			// the path cost.
			return Heuristic(inStart, inEnd);
		}
	}
	
	public class Point {
		
		public Point(int x, int y) {
			X = x;
			Y = y;
		}
		
		public int X;
		public int Y;
	}
}
