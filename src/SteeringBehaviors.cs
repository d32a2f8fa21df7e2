/// <summary>
/// Walks the computer player along its path; Calculate gives the keys to add besides.
/// </summary>
public class SteeringBehaviors
{
	private AIPlayer m_pOwner;
	public bool wantBomb;

	public SteeringBehaviors(AIPlayer owner)
	{
		m_pOwner = owner;
	}

	public int[] Calculate()
	{
		if (m_pOwner.path != null)
		{
			m_pOwner.followPath();
		}
		if (wantBomb)
		{
			wantBomb = false;
			return new int[] { INPUT_KEYS.PUT_BOMB };
		}
		return null;
	}
}
