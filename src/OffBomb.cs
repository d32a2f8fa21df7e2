using UnityEngine;

/// <summary>
/// Fuse of a bomb of the offline battle; isExplosive once it burnt down (or fire set it off).
/// </summary>
public class OffBomb
{
	public Bomb mBomb;
	public bool isExplosive;
	private float timeWait = BoomConfig.boomTimeWait;

	public OffBomb(Bomb b)
	{
		mBomb = b;
	}

	public void processBomb()
	{
		timeWait -= Time.deltaTime;
		if (timeWait <= 0f || mBomb.exploded)
		{
			isExplosive = true;
		}
	}
}
