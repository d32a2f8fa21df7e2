using System;

// the gift for time played (MiniModel.activeGiftModel)
public class ActiveGiftModel
{
	public bool needUpdate = true;
	// seconds until it can be taken: 0 ready, < 0 none today
	public long timeRemain = -1;
	public long timeNow;

	public void initData(long activeGiftId)
	{
		timeRemain = activeGiftId;
		timeNow = DateTime.Now.Ticks;
		needUpdate = false;
	}
}
