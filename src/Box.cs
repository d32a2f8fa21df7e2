using System;

/// <summary>
/// A square of a map file (tile coordinates): type is a UnitUI.TYPE_* value.
/// </summary>
[Serializable]
public class Box
{
	public int id;
	public int type;
	public int imgId;
	public float posX;
	public float posY;
}
