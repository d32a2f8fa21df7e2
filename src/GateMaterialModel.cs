using System.Collections.Generic;

// a gate of the material activity
public class GateMaterialModel
{
	public long level;
	public int toxic;
	public List<int> idIconMaterial = new List<int>();
	public int typeElement;
	public int levelRequired;
	public int countDown;
	public long fee;
}
