using System.Collections.Generic;

// boss-map progress of one mode (normal / super)
public class ModeBossStatus
{
	public int currentMap;
	public bool needUpdate = true;
	// map id -> status
	public Dictionary<int, int> lstBossStatus = new Dictionary<int, int>();
	// gate id -> stars
	public Dictionary<int, int> lstGateStar = new Dictionary<int, int>();
	// gate id -> attacks done
	public Dictionary<int, int> lstGateCount = new Dictionary<int, int>();
}
