/// <summary>
/// Where to draw a player and the way it faces (PlayerController.movePlayer / dash).
/// </summary>
public class ActPlayerMove
{
	public Pos posMove;
	public int direction;
	public bool isMoving = true;
}
