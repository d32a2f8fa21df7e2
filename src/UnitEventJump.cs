/// <summary>
/// A unit jumps, teleports or dashes to (posX, posY) (world position).
/// </summary>
public class UnitEventJump : UnitEvent
{
	public const int JUMP = 1;
	public const int TELEPORT = 2;
	public const int DASH = 3;

	public int unitId;
	public int type;
	public float posX;
	public float posY;
}
