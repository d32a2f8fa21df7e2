using System;

/// <summary>
/// A monster of an offline map file (tile coordinates).
/// </summary>
[Serializable]
public class Monster
{
	public int monsterId;
	public int posX;
	public int posY;
}
