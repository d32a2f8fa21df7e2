/// <summary>
/// The player's energy (UserModel.mStamina): one point comes back every TIME_REGEN seconds up to max.
/// </summary>
public class UserStaminaModel
{
	public const long TIME_REGEN = 300;

	public int count;
	public int max = 30;
	// seconds until the next point
	public TimeStruct timeCountDown = TIME_REGEN;

	public void calculateTime()
	{
		long pass = Timer.calculatingTimePass(timeCountDown.timeNow);
		if (pass <= 0) {
			return;
		}
		if (count >= max) {
			timeCountDown = TIME_REGEN;
			return;
		}
		timeCountDown -= pass;
		while (timeCountDown <= 0 && count < max) {
			count++;
			timeCountDown.time += TIME_REGEN;
		}
	}
}
