using System;

// element (Util.createIconElement type) of a monster id
[Serializable]
public class DataElementMonsterModel
{
	public int id;
	public int type;
}
