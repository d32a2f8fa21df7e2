using UnityEngine;

/// <summary>
/// Drawing order of a battle object: lower on the screen draws on top; height lifts it.
/// </summary>
public class GGSorting : MonoBehaviour
{
	public int height;
	public int order;

	public void sorting()
	{
		order = Mathf.RoundToInt(-transform.position.y * 100f) + height;
	}

	void LateUpdate()
	{
		sorting();
	}
}
