/// <summary>
/// A bomb event (status UnitUpdate.BOMB_*): the explosion at square (posX, posY) with its fire lengths;
/// for BOMB_THROW imageId is the thrower and (posX, posY) the throw in squares.
/// </summary>
public class UnitEventBomb : UnitEvent
{
	public int status;
	public int boomId;
	public int posX;
	public int posY;
	public int imageId;
	public int lengUp;
	public int lengRight;
	public int lengDown;
	public int lengLeft;
}
