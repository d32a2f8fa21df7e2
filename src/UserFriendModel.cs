using System.Collections.Generic;

/// <summary>
/// The player's friend lists (UserModel.friendUser): lstFriends[0] friends, [1] friend requests;
/// empty until the friend list has been received.
/// </summary>
public class UserFriendModel
{
	public List<List<FriendModel>> lstFriends = new List<List<FriendModel>>();

	public FriendModel GetFiendById(long id, int list = 0)
	{
		if (list >= lstFriends.Count) {
			return null;
		}
		foreach (FriendModel friend in lstFriends[list]) {
			if (friend.idUser == id) {
				return friend;
			}
		}
		return null;
	}
}
