using UnityEngine;

/// <summary>
/// A world position of the battle (x right, y up; one square is BoomConfig.squareEdge).
/// </summary>
public class Pos
{
	public float x;
	public float y;

	public Pos(float x, float y)
	{
		this.x = x;
		this.y = y;
	}

	public static float Round(float v)
	{
		return Mathf.Round(v * 1000f) / 1000f;
	}

	public void round()
	{
		x = Round(x);
		y = Round(y);
	}

	public Pos clone()
	{
		return new Pos(x, y);
	}
}
