using UnityEngine;

/// <summary>
/// One row of PopupBuy: a text label and the button that starts that payment.
/// </summary>
public class ItemBuy : MonoBehaviour {

	public UnityEngine.UI.Text label;
	public UnityEngine.UI.Button btn;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
