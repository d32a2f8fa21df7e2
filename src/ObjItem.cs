using System;

/// <summary>
/// A decoration of a map file, at a world position.
/// </summary>
[Serializable]
public class ObjItem
{
	public int imgId;
	public float posX;
	public float posY;
}
