using UnityEngine;

/// <summary>
/// Plays its sound when its object shows (pooled effects), unless playSound is off.
/// </summary>
public class GGSound : MonoBehaviour
{
	public bool playSound = true;
	public string sound = string.Empty;

	void OnEnable()
	{
		if (playSound && !string.IsNullOrEmpty(sound))
		{
			GGSoundManager.getInstance().playSFX(sound, false);
		}
	}
}
