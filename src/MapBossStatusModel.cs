using System.Collections.Generic;

// boss-map progress by mode (UserModel.mMapBossStatus)
public class MapBossStatusModel
{
	public int currentMode = MapBossController.MAP_NORMAL;
	public Dictionary<int, ModeBossStatus> lstMode = new Dictionary<int, ModeBossStatus>();
}
