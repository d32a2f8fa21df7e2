/*
 * UFO item, type 26, whose getPoint is hp plus atk.
 */
using System;

[Serializable]
public class UFOModel : ItemModel
{
	public int hp;
	public int atk;

	public UFOModel()
	{
		type = 26;
	}

	public new UFOModel ShallowCopy()
	{
		return (UFOModel)this.MemberwiseClone();
	}

	public int getPoint()
	{
		return hp + atk;
	}

	/// <summary>
	/// True when the worn UFO avatar id equals this idItem.
	/// </summary>
	public new bool checkUsing()
	{
		return UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.UFO) == this.idItem;
	}
}
