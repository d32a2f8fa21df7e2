/*
 * Searches a grid outward from a start cell for the nearest-reached cell of a given node type and
 * returns the cells from the start to that match. The constructor wraps every grid entry in a
 * PathNode that keeps its coordinates. Search then expands neighbours in the four straight
 * directions and records each cell's parent so that reconstructPath can walk back from the match.
 */
using System;
using System.Collections.Generic;
using SettlersEngine;

public class BFS<TPathNode, TUserContext>
	where TPathNode : IPathNode<TUserContext>
{
	
	/// <summary>
	/// Pairs a caller's grid node with its X and Y so that parents can be stored by position; all
	/// queries pass through to NodeData.
	/// </summary>
	protected class PathNode : IPathNode<TUserContext>
	{
		public PathNode(int inX, int inY, TPathNode nodeData) {
			X = inX;
			Y = inY;
			NodeData = nodeData;
		}
		
		public int Weight()
		{
			return NodeData.Weight();
		}
		
		public int NodeType(TUserContext inUserContext) { 
			return NodeData.NodeType(inUserContext); 
		}


        public bool IsWalkable(TUserContext inContext)
		{
			return NodeData.IsWalkable(inContext);
		}
		
		public int X { get; internal set; }
		public int Y { get; internal set; }
		public TPathNode NodeData { get; internal set; }
	}
	
	/// <summary>
	/// Every cell must be non-null, otherwise ArgumentNullException is thrown before any search can
	/// run.
	/// </summary>
	public BFS(TPathNode[,] inGrid) {
		Width = inGrid.GetLength(0);
		Height = inGrid.GetLength(1);
		m_SearchSpace = new PathNode[Width, Height];

		for(int x = 0; x < Width; x++) {
			for(int y = 0; y < Height; y++) {
				if(inGrid[x, y] == null) {
					throw new ArgumentNullException();
				}

				m_SearchSpace[x, y] = new PathNode(x, y, inGrid[x, y]);
			}
		}
	}
	
	
	public LinkedList<TPathNode> Search(Point inStartNode, TUserContext inUserContext, int searchType)
	{
		return Search(inStartNode, inUserContext, searchType, false);
	}
	
	/// <summary>
	/// Returns an empty list, never null, when no cell of searchType can be reached.
	/// </summary>
	public LinkedList<TPathNode> Search(Point inStartNode, TUserContext inUserContext,int searchType, bool excludeStartNode)
	{
        // initialize
		PathNode start = m_SearchSpace[inStartNode.X, inStartNode.Y];

		
		
		// The parent of each entry.
		PathNode[,] parents= new PathNode[Width, Height];
		
        // The open list, which is a list of pre-nodes.
        LinkedList<PathNode> openList = new LinkedList<PathNode>();
		
        // The closed list, which is a list of pre-nodes.
        HashSet<PathNode> closedList = new HashSet<PathNode>();
		
        // Add the start node.
        openList.AddFirst (start);
        closedList.Add(start);
		
        // Loop while there are open nodes to investigate.
        while (openList.Count > 0) {

            // Get the node in the open list. 
            PathNode node = openList.First.Value;
            // Nodes are added at the back and removed at the front, so the open list works as a queue and
            // expansion runs in first-in-first-out order.
            openList.RemoveFirst();
			PathNode[] neighborNodes = new PathNode[8];
			StoreNeighborNodes(node, neighborNodes);
				foreach(var w in neighborNodes) {
					if(w == null) continue;
					// A node is closed as soon as it is first seen, so each cell gets one parent
					// and is expanded at most once.
					if (!closedList.Contains(w)) {
						parents[w.X, w.Y] = node;
						closedList.Add(w);// mark the block as visited
						// A match is returned even if it is not walkable, which lets a blocked
						// cell be a target. A non-matching cell that is not walkable is closed but
						// never expanded.
						if(w.NodeType(inUserContext) == searchType)
						{
							// A match seen directly from the start is skipped. Because it is
							// already closed, it is never reported later.
							if(excludeStartNode && node == start)//loai bo node start
								continue;
							return reconstructPath(start, w, parents);
						}
						else if (w.IsWalkable(inUserContext))
						{
							openList.AddLast(w);
						}

					}
				}
        }
		
        // Didn't find anything.
		return new LinkedList<TPathNode>();
	}
	
	
	/// <summary>
	/// Follows parent links back from the end, adding to the front, so the list runs start to end
	/// and always includes both.
	/// </summary>
	private LinkedList<TPathNode> reconstructPath(PathNode startNode, PathNode endNode, PathNode[,] parents)
	{
		
		LinkedList<TPathNode> path = new LinkedList<TPathNode>();
		
		// Reconstruct the shortest path we found.
		PathNode node = endNode;
		path.AddLast(endNode.NodeData);
		
		while (node != startNode)
		{
			node = parents[node.X, node.Y];
			path.AddFirst(node.NodeData);
		}
		return path;
	}

	
	/// <summary>
	/// Only slots 1, 3, 4 and 6 (up, left, right, down) can be filled; diagonal slots are always
	/// null, and edge cells leave off-grid slots null.
	/// </summary>
	private void StoreNeighborNodes(PathNode inAround, PathNode[] inNeighbors)
	{
		int x = inAround.X;
		int y = inAround.Y;
		
		// Top-Left
		inNeighbors[0] = null;
		// Top
		if (y > 0)
		{
			inNeighbors[1] = m_SearchSpace[x, y - 1];
		}
		else
		{
			inNeighbors[1] = null;
		}
		// Top-Right
		inNeighbors[2] =null;
		// Left
		if (x > 0)
		{
			inNeighbors[3] = m_SearchSpace[x - 1, y];
		}
		else
		{
			inNeighbors[3] = null;
		}
		// Right
		if (x < Width - 1)
		{
			inNeighbors[4] = m_SearchSpace[x + 1, y];
		}
		else
		{
			inNeighbors[4] = null;
		}
		
		// Bottom-Left
		inNeighbors[5] = null;
		// Bottom
		if (y < Height - 1)
		{
			inNeighbors[6] = m_SearchSpace[x, y + 1];
		}
		else
		{
			inNeighbors[6] = null;
		}
		// Bottom-Right
		inNeighbors[7] = null;
	}

	PathNode[,] m_SearchSpace;
	int Width;
	int Height;
}
