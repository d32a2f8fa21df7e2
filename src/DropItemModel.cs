using System;

// one drop of a gate: reward type code and catalogue id
[Serializable]
public class DropItemModel
{
	public int type;
	public int id;
}
