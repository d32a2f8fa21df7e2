// a member of the player's clan
public class MemberClanModel
{
	public long idUser;
	public string name;
	public PlayerAvatar avatar = new PlayerAvatar();
	public int level;
	public long exp;
	public long trophy;
	public long rank;
	public int VIP;
	public long dedication;
	public int numbMuster;
	// CLAN_POSITION
	public int position;
	// 1 online, else seconds since last seen
	public int online;
	public string status;
	// 0 member, 1 asking to join
	public int type_member;
}
