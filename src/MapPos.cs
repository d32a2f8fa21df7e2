/// <summary>
/// A square of the map: x the column, y the row (rows grow downward).
/// </summary>
public class MapPos
{
	public int x;
	public int y;

	public MapPos()
	{
	}

	public MapPos(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public bool equals(MapPos p)
	{
		return p != null && p.x == x && p.y == y;
	}
}
