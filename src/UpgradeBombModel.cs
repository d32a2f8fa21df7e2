using System;

// material points needed to raise a bomb to this level
[Serializable]
public class UpgradeBombModel
{
	public int level;
	public int requirePoint;
}
