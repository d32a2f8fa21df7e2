using System;

/// <summary>
/// A spawn square of a map file.
/// </summary>
[Serializable]
public class PlayerPosDef
{
	public int x;
	public int y;
}
