using System.Collections.Generic;

/// <summary>
/// What a player wears: one id per slot, the slots being indices into arrAvatar.
/// </summary>
public class PlayerAvatar
{
	public const int USER_AVATAR = 0;
	public const int CHARACTER = 1;
	public const int AVATAR = 2;
	public const int BOMB_ID = 3;
	public const int BOMB_IMAGE = 4;
	public const int PET = 5;
	public const int LEVEL_PET = 6;
	public const int SYMBOL = 7;
	public const int UFO = 8;
	// gadget slot s keeps its item at 9 + 2s and its image at 10 + 2s
	public const int SIZE = 17;

	public static Dictionary<int, GadgetStruct> GADGET = new Dictionary<int, GadgetStruct>() {
		{ 0, new GadgetStruct(9, 10) },
		{ 1, new GadgetStruct(11, 12) },
		{ 2, new GadgetStruct(13, 14) },
		{ 3, new GadgetStruct(15, 16) }
	};

	public List<int> arrAvatar = new List<int>();

	public void setAvatar(int[] ids)
	{
		setData(ids);
	}

	public void setData(int[] ids)
	{
		arrAvatar.Clear();
		arrAvatar.AddRange(ids);
	}

	public int[] getData()
	{
		return arrAvatar.ToArray();
	}

	public int getAvatarId(int slot)
	{
		if (slot < 0 || slot >= arrAvatar.Count) {
			return 0;
		}
		return arrAvatar[slot];
	}

	public void setAvatarIndex(int slot, int id)
	{
		while (arrAvatar.Count < SIZE || arrAvatar.Count <= slot) {
			arrAvatar.Add(0);
		}
		arrAvatar[slot] = id;
	}

	// a full set of slots for previews: default icon and bomb, nothing else worn
	public void createFakeData()
	{
		arrAvatar.Clear();
		for (int i = 0; i < SIZE; i++) {
			arrAvatar.Add(0);
		}
		arrAvatar[USER_AVATAR] = 1;
		arrAvatar[BOMB_IMAGE] = 1;
	}
}
