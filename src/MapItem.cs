using UnityEngine;

/// <summary>
/// Item id on an item drawing of the offline battle.
/// </summary>
public class MapItem : MonoBehaviour
{
	public int id;
}
