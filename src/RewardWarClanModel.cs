using System.Collections.Generic;

// a clan-war reward and the members it went to
public class RewardWarClanModel
{
	public string descr;
	public int type;
	public int numberAvailable;
	public int totalNumber;
	public List<RewardModel> lstReward = new List<RewardModel>();
	public List<StatisticalClanWarModel> dsMember = new List<StatisticalClanWarModel>();
}
