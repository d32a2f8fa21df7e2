/// <summary>
/// Direction keys of the computer player (the same as PlayerController's).
/// </summary>
public class Key
{
	public const int UP = PlayerController.UP;
	public const int DOWN = PlayerController.DOWN;
	public const int LEFT = PlayerController.LEFT;
	public const int RIGHT = PlayerController.RIGHT;
}
