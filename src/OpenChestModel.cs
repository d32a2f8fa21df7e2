// free chest openings (MiniModel.openChestModel): seconds until the next free one, by chest
public class OpenChestModel
{
	public bool countUnderGround;
	public long timeFreeRemainGold;
	public long timeNowGold;
	public long timeFreeRemainGem;
	public long timeNowGem;
}
