/// <summary>
/// Keys given to GameScene.addInputKey besides the direction keys (PlayerController.UP .. RIGHT).
/// </summary>
public class INPUT_KEYS
{
	public const int PUT_BOMB = 20;
	public const int SPEED = 21;
	public const int INVISIBLE = 22;
	public const int USE_ITEM = 23;
	public const int USE_REVIVAL = 24;
}
