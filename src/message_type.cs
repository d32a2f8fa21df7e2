/// <summary>
/// Holds the integer message codes as constants, plus a wrapper for one id whose ToString asks
/// Raven_Messages for the name. valueOf returns the id unchanged, and the private constructor
/// allows instances to be built only inside this class.
/// </summary>
public class message_type
{
	public const int Msg_Blank = 0;
	public const int Msg_PathReady = 1;
	public const int Msg_NoPathAvailable = 2;
	public const int Msg_TakeThatMF = 3;
	public const int Msg_YouGotMeYouSOB = 4;
	public const int Msg_GoalQueueEmpty = 5;
	public const int Msg_OpenSesame = 6;
	public const int Msg_GunshotSound = 7;
	public const int Msg_UserHasRemovedBot = 8;

	public int id;
	private message_type (int id)
	{
		this.id = id;
	}

	public override string ToString ()
	{
		return Raven_Messages.MessageToString (this);
	}

	public static int valueOf(int id)
	{
		return id;
	}
}
