using UnityEngine;

/// <summary>
/// Holder of one item grid of the bomb upgrade screen.
/// </summary>
public class InventoryManager : MonoBehaviour {
    public GridPoolGroup gridPoolControl;
}
