using UnityEngine;

/// <summary>
/// A bomb: avatar = [image id, length, owner player id]. It goes off at timeExplosive; the leng*
/// are the fire lengths it had when it did.
/// </summary>
public class Bomb : Unit
{
	public GameObject gameObj;
	public int length;
	public int lengUp;
	public int lengRight;
	public int lengLeft;
	public int lengDown;
	public int playerId;
	public int imgExplosive;
	public float timeExplosive;
	public bool exploded;

	public Bomb()
	{
		unitType = UnitUI.TYPE_BOMB;
	}
}
