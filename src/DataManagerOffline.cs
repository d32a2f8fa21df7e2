/*
 * Keeps the stars of each offline level in a static dictionary that is read from PlayerPrefs when
 * the class is first used. SaveAchievement writes the whole dictionary back as one string, so
 * changes made to achievements last only if it is called afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stars won in each offline level (level -> 0..3), kept in PlayerPrefs.
/// </summary>
public class DataManagerOffline
{
	const string KEY_ACHIEVEMENT = "OfflineAchievement";

	public static Dictionary<int, int> achievements = LoadAchievement();

	/// <summary>
	/// Stored as "level:stars;level:stars".
	/// </summary>
	public static void SaveAchievement()
	{
		string text = string.Empty;
		foreach (KeyValuePair<int, int> level in achievements)
		{
			text += (text.Length > 0 ? ";" : string.Empty) + level.Key + ":" + level.Value;
		}
		PlayerPrefs.SetString(KEY_ACHIEVEMENT, text);
	}

	static Dictionary<int, int> LoadAchievement()
	{
		Dictionary<int, int> result = new Dictionary<int, int>();
		string[] levels = PlayerPrefs.GetString(KEY_ACHIEVEMENT, string.Empty).Split(';');
		for (int i = 0; i < levels.Length; i++)
		{
			string[] pair = levels[i].Split(':');
			int level;
			int stars;
			// Pieces that are not two integers are skipped, and a repeated level keeps its last
			// stars.
			if (pair.Length == 2 && int.TryParse(pair[0], out level) && int.TryParse(pair[1], out stars))
			{
				result[level] = stars;
			}
		}
		return result;
	}
}
