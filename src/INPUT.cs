/// <summary>
/// Codes inside GameInput.inputKeys that go to the server (distinct from INPUT_KEYS and the direction keys).
/// </summary>
public class INPUT
{
	public const int PUT_BOMB = 30;
	public const int PUT_BOMB_AND_MOVE = 31;
	public const int USE_ITEM = 32;
	public const int USE_REVIVAL = 33;
}
