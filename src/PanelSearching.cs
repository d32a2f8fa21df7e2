/*
 * Shows a searching popup with a running counter. Update adds the time passed since timeNow to
 * timeCount and resets timeNow; at 60 it shows a toast and calls close. Event 36 clears the
 * searching flag and hides the popup, which scales down and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class PanelSearching : GameStateListener {
	public GameObject content;
	public UnityEngine.UI.Text labelTime;
	long timeNow;
	long timeCount = 0;
	void Start(){
		StartCoroutine (PopupShow ());
		timeNow = System.DateTime.Now.Ticks;
	}
	void Update(){
		if (Timer.calculatingTimePass (timeNow) > 0) {
			long timeCalc = Timer.calculatingTimePass (timeNow);
			timeCount += timeCalc;
			timeNow = System.DateTime.Now.Ticks;

			// timeCount is reset to zero before close, so if close leaves the popup open, the
			// count starts again from zero.
			if (timeCount >= 60) {
				timeCount = 0;
				string text = I2.Loc.ScriptLocalization.KhongtimthaydoithuHaythulai;
				Util.ShowToast (text, 2);
				close ();
			}

			labelTime.text = "" + Timer.calculatingTimeDisplay (timeCount, "mm/ss", "", "", "");
		
		}
	}
	public void show(){
		timeCount = 0;
		Util.show (gameObject);
	}
	public void close(){
		// Only in team or training play is the search cancelled on the session and the popup
		// hidden; in any other mode the call does nothing.
		if (UserModel.getInstance ().roomModel.currTypePlay == RoomModel.TEAM || 
		    UserModel.getInstance ().roomModel.currTypePlay == RoomModel.TRAIN){
			Game.GetInstance().session.cancleSeach();
			StartCoroutine (PopupHide ());
		}
		
	}
	public void ForceClose(){
		StartCoroutine (PopupHide ());
	}
	IEnumerator PopupShow(){
		yield return new WaitForSeconds (0.001f);
		Util.ScaleGameObject(content, new Vector3 (1, 1, 1), 0.3f, GoEaseType.OutBack);
	}
	IEnumerator PopupHide(){
		Util.ScaleGameObject(content, new Vector3 (0, 0, 0), 0.3f, GoEaseType.InOutBack);
		yield return new WaitForSeconds (0.3f);
		Destroy(gameObject);
	}

	public override void ProcessKEvent (int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);
		switch (eventId) {
		case 36:
			UserModel.getInstance().statusSearching = false;
			StartCoroutine(PopupHide());
			break;
		}
	}
	
}
