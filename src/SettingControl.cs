using UnityEngine;

/// <summary>
/// Settings panel behaviour with no logic yet.
/// </summary>
public class SettingControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
