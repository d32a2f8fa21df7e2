using UnityEngine.UI;

/// <summary>
/// The offline level choice (scene "LevelScene"): a level leads to the offline battle
/// (scene "GameOfflineScene"), whose stars are kept for it.
/// </summary>
public class LevelScene : GameStateListener
{
	public const int LEVEL_COUNT = 9;
	public static int currLevel = 1;

	public Text labelStars;

	void Start()
	{
		string text = string.Empty;
		for (int level = 1; level <= LEVEL_COUNT; level++)
		{
			int stars;
			DataManagerOffline.achievements.TryGetValue(level, out stars);
			text += "Level " + level + ": " + new string('*', stars) + "\n";
		}
		labelStars.text = text;
	}

	public void LevelClick(int level)
	{
		currLevel = level;
		loadScene("GameOfflineScene");
	}

	public void BackClick()
	{
		loadScene("GameSelectScene");
	}
}
