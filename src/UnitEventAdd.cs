/// <summary>
/// A unit appears (add) or goes away.
/// </summary>
public class UnitEventAdd : UnitEvent
{
	public Unit unit;
	public bool add;
}
