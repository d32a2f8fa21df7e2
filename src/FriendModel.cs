/// <summary>
/// One row of the friend or request lists, filled by Game.processFriends.
/// </summary>
public class FriendModel
{
	public long idUser;
	public string name;
	public int level;
	public string status;
	public bool isFriend;
	public long pointIntimate;
	// 0 single, 1 married
	public int sttRelationship;
	public long idCouple;
}
