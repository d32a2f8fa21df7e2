public class TypeUtil
{
	// price and reward type codes (RewardModel codes, shop priceType)
	public enum TYPE
	{
		GOLD = RewardModel.GOLD,
		DIAMOND = RewardModel.GEM,
		GEM = RewardModel.GEM,
		BOMB = RewardModel.BOMB,
		MATERIAL = RewardModel.MATERIAL
	}
}
