using com.proto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result of an online battle (events 13/14). Leaving it ends the battle: going home through
/// NetController.loadScene clears UserModel.mBattle and closes the battle connection. forceQuit (14) leaves
/// by itself after a moment.
/// </summary>
public class PopupEndGame : MonoBehaviour
{
	public const float TIME_FORCE_QUIT = 3f;

	public bool forceQuit;
	public Text labelResult;
	public Text labelPlayers;
	public Transform rewardGroup;
	private float timeQuit;
	private bool left;

	public void show(ProtoEndgame result, int myTeamId)
	{
		bool draw = result.winTeam == -1;
		bool win = result.winTeam == myTeamId;
		labelResult.text = draw ? "DRAW" : (win ? "VICTORY" : "DEFEAT");
		string players = string.Empty;
		for (int i = 0; i < result.aUser.Count; i++)
		{
			ProtoUser user = result.aUser[i];
			long team = user.infor.Count > 0 ? user.infor[0] : 0;
			players += user.name + (team == result.winTeam ? " (win)" : string.Empty) + "\n";
		}
		labelPlayers.text = players;
		PopupGift.initPopupGift(RewardModel.parseListReward(result.aReward), rewardGroup);
		GGSoundManager.getInstance().playSFX(draw || win ? "Win" : "Lose", false);
		timeQuit = TIME_FORCE_QUIT;
	}

	void Update()
	{
		if (forceQuit && !left)
		{
			timeQuit -= Time.deltaTime;
			if (timeQuit <= 0f)
			{
				CloseClick();
			}
		}
	}

	public void CloseClick()
	{
		if (left)
		{
			return;
		}
		left = true;
		UserModel.getInstance().roomModel.currTypePlay = -1;
		GGSoundManager.getInstance().playMusic(MiniModel.Instance.getTheme(false));
		Game.GetInstance().mNetController.loadScene("GameSelectScene");
	}
}
