/*
 * Level-up popup that plays the "levelUp" sound and activates itself on Start; close destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupLevelUp : MonoBehaviour {

	public GameObject content;
	public UnityEngine.UI.Text labelNote;
	void Start () {
				StartCoroutine(PopupShow());
	} 
	
	// Update is called once per frame
	void Update () {
	}


	public void close() {
		Destroy(this.gameObject);
	}

	
	
	public IEnumerator PopupShow() {
	GGSoundManager.getInstance ().playSFX ("levelUp");
		gameObject.SetActive (true);
		// Nothing follows the two second wait, so the popup stays until close is called.
		yield return new WaitForSeconds (2f);
	}
}
