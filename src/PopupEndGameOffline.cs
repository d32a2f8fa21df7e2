using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result of an offline battle with its 0-3 stars: play the level again or go back to the levels.
/// </summary>
public class PopupEndGameOffline : MonoBehaviour
{
	public Text labelResult;
	public Text labelStar;
	public bool isWin;

	public void showOffline(bool isWin, int star)
	{
		this.isWin = isWin;
		labelResult.text = isWin ? "VICTORY" : "DEFEAT";
		labelStar.text = new string('*', star);
	}

	public void ReplayClick()
	{
		Game.GetInstance().mNetController.loadScene("GameOfflineScene");
	}

	public void BackClick()
	{
		UserModel.getInstance().mBattle = null;
		Game.GetInstance().mNetController.loadScene("LevelScene");
	}
}
