/*
 * Serializable boss gate record: id, name, current stars and type code.
 */
using System;

[Serializable]
public class GateBossModel
{
	public const int TYPE_LOCK = 0;
	public const int TYPE_OPEN = 1;
	public const int TYPE_CURRENT = 2;

	public int id;
	public string name;
	public int currStar;
	public int type;
}
