using System.Collections.Generic;

// an event of the event popup: its info row and its reward rows
public class MEventModel
{
	// seconds an event's detail is kept before it is asked for again
	public const float TIME_DELAY = 60f;
	public const int STT_NO_REVEIVE = 0;
	public const int STT_CAN_RECEIVE = 1;
	public const int STT_RECEIVED = 2;

	public int eventId;
	public int imgId;
	public bool isFocus;
	public bool hasNotify;
	public float timeDelay;
	public MEventInfo eventInfo;
	public List<MEventReward> lstEventReward;

	public class MEventInfo : MEventModel
	{
		public string name;
		public string desc;
		public string time;
		public int current_value;
	}

	public class MEventReward : MEventModel
	{
		public int status;
		public string titleRequire;
		public List<RewardModel> lstReward;
	}
}
