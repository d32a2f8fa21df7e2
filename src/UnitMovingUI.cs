/// <summary>
/// A drawn flying unit.
/// </summary>
public class UnitMovingUI : UnitUI
{
}
