/*
 * On Awake, unless blocked, enlarges the camera's orthographic size on screens narrower than
 * 1136:640 so the standard width stays visible, then sets camera z to twice that size, negated.
 */
using UnityEngine;

public class ScreenAdjust : MonoBehaviour {
	private const float STANDARD_WIDTH = 1136f;
	private const float STANDARD_HEIGHT = 640f;
	private const float STANDARD_ORTHOSIZE = 3.2f;

	public bool block;
	public Camera mCamera;

	void Awake() {
		if (!block) {
			float standardWH = STANDARD_WIDTH/STANDARD_HEIGHT;
			float WH = (float)Screen.width/(float)Screen.height;
			float scale = standardWH/WH;
			Debug.Log ("scale==="+scale);
			// At 4:3, scale ≈ 1.775/1.333 ≈ 1.33, giving size ≈ 4.26; wider screens keep the
			// current size.
			if (scale > 1f) {
				mCamera.orthographicSize = STANDARD_ORTHOSIZE * scale;
			}


			Vector3 position = mCamera.transform.position;
			position.z = -2f * mCamera.orthographicSize;
			mCamera.transform.position = position;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
}
