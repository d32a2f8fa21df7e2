using System;
using System.Collections.Generic;

[Serializable]
public class VIPBenefit
{
	public int vip;
	public string Benefit;
	// reward list (RewardModel.parseListReward, preview form)
	public List<long> lstGift = new List<long>();
	public string tip;
	// gems bought needed to reach this VIP level
	public long gem;
}
