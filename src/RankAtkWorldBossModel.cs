/// <summary>
/// One ranked player of the world boss damage list.
/// </summary>
public class RankAtkWorldBossModel
{
	public int rank;
	public PlayerAvatar mAvatar = new PlayerAvatar();
	public string name;
	public int level;
	public long totalAtk;
}
