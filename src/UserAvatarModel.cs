using System;

// a profile icon (PlayerAvatar.USER_AVATAR)
[Serializable]
public class UserAvatarModel : ItemModel
{
	public bool unlocked;

	public UserAvatarModel()
	{
		type = 19;
	}
}
