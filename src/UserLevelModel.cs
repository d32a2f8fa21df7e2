// the player's level and exp (UserModel.mLevel)
public class UserLevelModel
{
	public int currLevel = 1;
	private int exp;
	// battles left with double exp
	public int NumberX2Exp;

	public int getLevel()
	{
		return currLevel;
	}

	public void SetLevel(int level)
	{
		currLevel = level;
	}

	public int getExp()
	{
		return exp;
	}

	public void SetExp(int exp)
	{
		this.exp = exp;
	}
}
