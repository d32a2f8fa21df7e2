/// <summary>
/// Row data for both war popups; stt holds the displayed rank as text.
/// </summary>
public class StatisticalClanWarModel
{
	public string stt;
	public string nameMember;
	public long score;
	public int numbCamp;
	public string nameClan;
}
