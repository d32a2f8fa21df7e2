using System.Collections.Generic;

/// <summary>
/// Effects waiting to be shown to the player (rank up / rank down); UserModel.eventEffect.
/// </summary>
public class UserEventEffect
{
	public const int RANK_UP = 1;
	public const int RANK_DOWN = 2;

	public List<int> lstEvent = new List<int>();
}
