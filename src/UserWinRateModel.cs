/// <summary>
/// Stores win and lose counts; PercentWin returns wins as a percent of all games, so 3 wins and 1
/// loss give 75, and no games give 0.
/// </summary>
public class UserWinRateModel
{
	public int countWin;
	public int countLose;
	
	public UserWinRateModel ()
	{
		
	}

	public int CountWin
	{
		set
		{
			countWin = value;
		}
		get
		{
			return countWin;
		}
	}

	public int CountLose
	{
		set
		{
			countLose = value;
		}
		get
		{
			return countLose;
		}
	}
	
	
	public void setWinRate(int[] data)
	{
	}
	
	public float PercentWin()
	{
		if((this.countWin+this.countLose) == 0){
			return 0;
		}
		return ((float)this.countWin/((float)this.countWin+(float)this.countLose))*100;
	}
}
