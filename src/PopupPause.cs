using UnityEngine;

/// <summary>
/// Pause of the offline battle: the battle scene stops until Resume; Quit goes back to the levels.
/// </summary>
public class PopupPause : MonoBehaviour
{
	public static void ShowYourself()
	{
		GameObject obj = (GameObject)Instantiate(Util.createPrefab("Prefabs/Common/PopupPause"));
		obj.transform.SetParent(Util.CanvasPopupPanel);
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<PopupPause>().pause(true);
	}

	void pause(bool paused)
	{
		GameScene game = (GameScene)FindObjectOfType(typeof(GameScene));
		if (game != null)
		{
			game.enabled = !paused;
		}
	}

	public void ResumeClick()
	{
		pause(false);
		Destroy(gameObject);
	}

	public void QuitClick()
	{
		UserModel.getInstance().mBattle = null;
		Game.GetInstance().mNetController.loadScene("LevelScene");
	}
}
