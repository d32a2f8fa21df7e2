using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// The room the player is in (UserModel.roomModel). The type constants are also the team types
/// sent with teamCreate and received in ProtoTeamStatus.type.
/// </summary>
public class RoomModel
{
	public const int SOLO = 1;
	public const int TEAM = 2;
	public const int TRAIN = 3;
	public const int BOSS = 4;
	public const int WAR_CLAN = 5;
	public const int HOATDONG = 6;

	public int currTypePlay = -1;
	public long hostId;
	public List<long> idUserMyTeam = new List<long>();
	// battle items chosen for the room's slots (0 = empty)
	public int[] lstIdEquip = new int[3];
	public int currMapBossId;

	public bool isHost()
	{
		return hostId == UserModel.getInstance().userId;
	}

	public string getTitle()
	{
		switch (currTypePlay) {
		case SOLO:
			return ScriptLocalization.Solomode;
		case TEAM:
			return ScriptLocalization.Doi;
		case TRAIN:
			return ScriptLocalization.Title_Luyentap;
		case BOSS:
			return ScriptLocalization.Boss;
		case WAR_CLAN:
			return ScriptLocalization.Clanchien;
		case HOATDONG:
			return ScriptLocalization.Title_Hoatdong;
		}
		return string.Empty;
	}
}
