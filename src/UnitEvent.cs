/// <summary>
/// Something that happened in a battle, drawn by GameScene when the core takes it.
/// </summary>
public class UnitEvent
{
	public float timeEvent;
}
