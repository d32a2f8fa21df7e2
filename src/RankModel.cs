using System;
using System.Collections.Generic;

// a rank: its name, the trophies it starts at and ends at, and its season reward list
[Serializable]
public class RankModel
{
	public int id;
	public string rankName;
	public long trophy;
	public long max;
	public List<long> bonus = new List<long>();
}
