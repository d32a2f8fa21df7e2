using System;

/// <summary>
/// An item of a map file (tile coordinates); under a soft square it shows when the square breaks.
/// </summary>
[Serializable]
public class ItemMap
{
	public int id;
	public int itemId;
	public float posX;
	public float posY;
}
