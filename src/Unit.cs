/// <summary>
/// Anything of a battle that has an id: players and monsters, bombs, items and the rest.
/// unitType is a UnitUI.TYPE_* value; avatar holds its images and data (see GameState).
/// </summary>
public class Unit
{
	public int id;
	public int unitType;
	public Pos pos;
	public int[] avatar = new int[0];
	public bool add;
}
