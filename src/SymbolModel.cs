using System;

// a title (symbol) the player can own and wear (PlayerAvatar.SYMBOL)
[Serializable]
public class SymbolModel
{
	public int id;
	public int type = 28;
	public string name;
	public string des;
	// 1 owned
	public int status;
	public int require;
	public int currNumber;

	public SymbolModel ShallowCopy()
	{
		return (SymbolModel)this.MemberwiseClone();
	}

	public bool checkUsing()
	{
		return UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.SYMBOL) == this.id;
	}
}
