using System;

[Serializable]
public class MapModel
{
	public int id;
	// tab of the map list (PopupListMap)
	public int world;
	public int unlock_level;
}
