/*
 * Keeps one on/off flag per badge id in a dictionary. An id that was never set reads as off,
 * because TryGetValue leaves the bool at its default, false.
 */
using System.Collections.Generic;

// which home-screen badges are lit (UserModel.mNotify)
public class NotifyModel
{
	public const int POPUP_INBOX = 0;
	public const int UR_CHEST = 1;
	// 2: events (PopupEvent)
	public const int UR_CHEST_GEM = 3;
	public const int POPUP_TEAM = 4;
	public const int POPUP_FRIEND = 5;
	public const int RESET_RANKING = 6;
	public const int FREE_ENERGY = 7;

	private Dictionary<int, bool> dictStatus = new Dictionary<int, bool>();
	public NotifyFuncRankModel notifyFuncRank = new NotifyFuncRankModel();

	public void SetStatusNotify(int type, bool on)
	{
		// The indexer adds or overwrites, so setting the same id twice keeps the latest value.
		dictStatus[type] = on;
	}

	public bool GetStatusNotify(int type)
	{
		bool on;
		dictStatus.TryGetValue(type, out on);
		return on;
	}
}
