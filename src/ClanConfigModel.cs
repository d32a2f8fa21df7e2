using System;

// a clan level: members allowed and the exp it takes to reach it
[Serializable]
public class ClanConfigModel
{
	public int level;
	public int maxMember;
	public long expRequire;
}
