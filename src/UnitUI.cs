using UnityEngine;

/// <summary>
/// Base of a drawn battle unit taken from GameScene's pools; explosive() puts it back (inactive).
/// The TYPE_* values are the unit types of the battle (Unit.unitType, Square.type, map box types).
/// </summary>
public class UnitUI : MonoBehaviour
{
	public enum UNIT_ID
	{
		NONE,
		TRAP
	}

	public const int TYPE_PLAYER = 1;
	public const int TYPE_SQUARE = 2;
	public const int TYPE_SQUARE_SOFT = 3;
	public const int TYPE_ITEM = 4;
	public const int TYPE_BOMB = 5;
	public const int TYPE_MONSTER = 6;
	public const int TYPE_UNIT_FLY = 7;
	public const int TYPE_ALERT = 8;
	public const int TYPE_EFFECT = 9;
	public const int TYPE_DROP_SQUARE = 10;
	public const int TYPE_GRASS = 11;
	public const int TYPE_CALTROPS = 12;
	public const int TYPE_PITS = 13;
	public const int TYPE_MOVE_DOWN = 14;
	public const int TYPE_MOVE_UP = 15;
	public const int TYPE_MOVE_LEFT = 16;
	public const int TYPE_MOVE_RIGHT = 17;

	public int id;
	public UNIT_ID typeUnit;
	public bool invisible;
	protected bool mExplosive;

	/// <summary>
	/// Item images from 1000 up are traps laid by skills.
	/// </summary>
	public static bool isTrap(int type)
	{
		return type >= 1000;
	}

	public virtual void poolObject()
	{
		mExplosive = false;
		invisible = false;
	}

	public virtual void setInvisible(bool invisible)
	{
		this.invisible = invisible;
	}

	public virtual void setAlpha(float alpha)
	{
	}

	public virtual void explosive()
	{
		if (!mExplosive)
		{
			mExplosive = true;
			gameObject.SetActive(false);
		}
	}
}
