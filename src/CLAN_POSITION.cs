/// <summary>
/// Clan ranks as integers, rising from MEMBER at 0 to LEADER at 3.
/// </summary>
public class CLAN_POSITION
{
	public const int MEMBER = 0;
	public const int ELDER = 1;
	public const int CO_LEADER = 2;
	public const int LEADER = 3;
}
