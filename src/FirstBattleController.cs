using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The countdown shown before a team battle starts.
/// </summary>
public class FirstBattleController : MonoBehaviour
{
	public Text labelTime;

	public void setTime(int seconds)
	{
		labelTime.text = string.Empty + seconds;
	}

	public void end()
	{
		gameObject.SetActive(false);
	}
}
