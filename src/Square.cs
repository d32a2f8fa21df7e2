using System.Collections.Generic;
using UnityEngine;
using SettlersEngine;

/// <summary>
/// One map square: type is 0 (empty) or a UnitUI.TYPE_* value; id is the map box id (0 for none).
/// Also a path node of the computer player's searches (PathUtil).
/// </summary>
public class Square : IPathNode<object>
{
	public const int TYPE_SQUARE_SOFT = UnitUI.TYPE_SQUARE_SOFT;
	/// <summary>
	/// Computer player's mark for a square in a bomb's blast (only in its heat map).
	/// </summary>
	public const int TYPE_HEAT = 100;

	public int id;
	public int type;
	public MapPos mPos;
	public Pos pos;
	public Pos cur_state_pos;
	public List<Bomb> aBomb = new List<Bomb>();
	public List<Item> aItem = new List<Item>();

	public Square()
	{
	}

	public Square(int id, MapPos pos)
	{
		this.id = id;
		this.mPos = pos;
	}

	public bool walkAbles()
	{
		return type != UnitUI.TYPE_SQUARE && type != UnitUI.TYPE_SQUARE_SOFT && type != UnitUI.TYPE_PITS;
	}

	/// <summary>
	/// Fire goes into every square but a hard one (and stops in a soft one).
	/// </summary>
	public bool explosiveAble()
	{
		return type != UnitUI.TYPE_SQUARE;
	}

	public bool isConveyor()
	{
		return getKeyConveyorGenKey() != 0;
	}

	/// <summary>
	/// The direction key the conveyor pushes to (0 when it is none).
	/// </summary>
	public int getKeyConveyorGenKey()
	{
		switch (type)
		{
			case UnitUI.TYPE_MOVE_UP:
				return PlayerController.UP;
			case UnitUI.TYPE_MOVE_DOWN:
				return PlayerController.DOWN;
			case UnitUI.TYPE_MOVE_LEFT:
				return PlayerController.LEFT;
			case UnitUI.TYPE_MOVE_RIGHT:
				return PlayerController.RIGHT;
		}
		return 0;
	}

	/// <summary>
	/// +1 when key goes with the belt, -1 against it, 0 across or off a conveyor.
	/// </summary>
	public int getSpeedInConveyor(int key)
	{
		int gen = getKeyConveyorGenKey();
		if (gen == 0)
		{
			return 0;
		}
		if (key == gen)
		{
			return 1;
		}
		if ((gen == PlayerController.UP && key == PlayerController.DOWN) || (gen == PlayerController.DOWN && key == PlayerController.UP)
			|| (gen == PlayerController.LEFT && key == PlayerController.RIGHT) || (gen == PlayerController.RIGHT && key == PlayerController.LEFT))
		{
			return -1;
		}
		return 0;
	}

	public Vector3 toVector3()
	{
		return new Vector3(pos.x, pos.y);
	}

	public int Weight()
	{
		return type == TYPE_HEAT ? 5 : 1;
	}

	public int NodeType(object context)
	{
		if (type == TYPE_HEAT)
		{
			return PathUtil.NODE_HEAT;
		}
		if (type == TYPE_SQUARE_SOFT)
		{
			return PathUtil.NODE_SOFT;
		}
		if (aItem.Count > 0)
		{
			return PathUtil.NODE_ITEM;
		}
		return IsWalkable(context) ? PathUtil.NODE_SAFE : PathUtil.NODE_NONE;
	}

	public bool IsWalkable(object context)
	{
		return walkAbles() && aBomb.Count == 0;
	}

	public override string ToString()
	{
		return "Square(" + mPos.x + "," + mPos.y + ") type " + type;
	}
}
