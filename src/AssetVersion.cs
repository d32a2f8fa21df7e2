using UnityEngine;

// an asset bundle of HTTP_PACK: where it is, its version, and the bundle once loaded
public class AssetVersion
{
	public string name;
	public string url;
	public int version;
	public AssetBundle bundle;
}
