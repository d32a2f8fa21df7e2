// whether the ranking is open, and why not (NotifyModel.notifyFuncRank)
public class NotifyFuncRankModel
{
	public bool open = true;
	public string desc = string.Empty;

	public bool CheckStatusRank()
	{
		return open;
	}
}
