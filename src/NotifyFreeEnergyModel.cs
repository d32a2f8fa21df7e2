// the free energy of the day (MiniModel.mNotifyFreeEnergyModel): seconds until it can be taken
public class NotifyFreeEnergyModel
{
	public TimeStruct deltaTime;

	public void calculateTime()
	{
		long pass = Timer.calculatingTimePass(deltaTime.timeNow);
		if (pass > 0) {
			deltaTime -= pass;
			if (deltaTime < 0) {
				deltaTime.time = 0;
			}
		}
	}

	public bool getStatus()
	{
		return deltaTime <= 0;
	}
}
