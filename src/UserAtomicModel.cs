// the player's atomic, the currency of materials (UserModel.atomic)
public class UserAtomicModel
{
	private int atomic;

	public void SetAtomic(int atomic)
	{
		this.atomic = atomic;
	}

	public int getAtomic()
	{
		return atomic;
	}
}
