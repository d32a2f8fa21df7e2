public class TypeUtil
{
	// price and reward type codes (RewardModel codes, shop priceType)
	public enum TYPE
	{
		GOLD = 1,
		DIAMOND = 2,
		GEM = 2,
		BOMB = 7,
		MATERIAL = 8
	}
}
