/*
 * Holds a deserialized map file and, when built with row and column counts, a grid of squares
 * indexed [x, y]. getBlock and getUnit convert world positions to grid indices and back, negating
 * y. The parameterless constructor leaves squares null, so getMap returns null and getSquare
 * returns null for every cell.
 */
using System;
using UnityEngine;

/// <summary>
/// A map file (JSON "Pack/Database/Map/map_N") and, built with (row, col), the battle grid:
/// squares[x, y], square (x, y) centred at (x, -y) * BoomConfig.squareEdge.
/// </summary>
[Serializable]
public class MapData
{
	public string background = "Grass";
	public float time;
	public int row;
	public int col;
	public ObjItem[] obj_item = new ObjItem[0];
	public Box[] box = new Box[0];
	public ItemMap[] items = new ItemMap[0];
	public PlayerPosDef[] player_pos = new PlayerPosDef[0];
	public Monster[] monsters = new Monster[0];

	private Square[,] squares;

	public MapData()
	{
	}

	public MapData(int row, int col)
	{
		this.row = row;
		this.col = col;
		squares = new Square[row, col];
		// Rows index the first dimension, so row bounds x and col bounds y.
		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < col; j++)
			{
				squares[i, j] = new Square(0, new MapPos(i, j));
				squares[i, j].pos = getUnit(squares[i, j].mPos);
				squares[i, j].pos.round();
			}
		}
	}

	public Square[,] getMap()
	{
		return squares;
	}

	public static MapPos getBlock(float x, float y)
	{
		// Rounds to the nearest square: with edge 1, (2.4, -3.6) gives block (2, 4).
		return new MapPos(Mathf.RoundToInt(x / BoomConfig.squareEdge), Mathf.RoundToInt(-y / BoomConfig.squareEdge));
	}

	public MapPos getBlock(Pos p)
	{
		return getBlock(p.x, p.y);
	}

	/// <summary>
	/// null outside the map.
	/// </summary>
	public Square getSquare(int x, int y)
	{
		if (squares == null || x < 0 || y < 0 || x >= squares.GetLength(0) || y >= squares.GetLength(1))
		{
			return null;
		}
		return squares[x, y];
	}

	public Square getSquare(MapPos p)
	{
		return getSquare(p.x, p.y);
	}

	public Pos getUnit(MapPos p)
	{
		return getUnit(p.x, p.y);
	}

	public Pos getUnit(int x, int y)
	{
		// Block (2, 4) gives (2, -4) times the edge.
		return new Pos(x * BoomConfig.squareEdge, -y * BoomConfig.squareEdge);
	}
}
