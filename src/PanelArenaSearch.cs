/*
 * Popup shown while an arena search runs. It scales in on start and accumulates elapsed time into
 * timeCount. Once the count reaches 60, it shows a toast and cancels the search. close() also
 * tells the session to cancel, whereas ForceClose and event 201 only animate the panel out and
 * destroy it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.proto;

public class PanelArenaSearch : GameStateListener
{
	public GameObject content;
	public Text labelTime;
	private long timeCount;
	private long timeNow;

	// Use this for initialization
	void Start()
	{
		StartCoroutine(PopupShow());
		timeNow = DateTime.Now.Ticks;
	}

	// Update is called once per frame
	void Update()
	{
		if (Timer.calculatingTimePass(timeNow) > 0)
		{
			long timepass = Timer.calculatingTimePass(timeNow);
			timeCount += timepass;
			timeNow = DateTime.Now.Ticks;

			// Resetting to 0 keeps the timeout from firing again during the 0.3 second hide before
			// the object is destroyed.
			if (timeCount >= 60)
			{
				timeCount = 0;
				var message = I2.Loc.ScriptLocalization.KhongtimthaydoithuHaythulai;
				Util.ShowToast(message, 2f);
				close();
			}
			labelTime.text = string.Empty + Timer.calculatingTimeDisplay(timeCount, "mm/ss", string.Empty, string.Empty, string.Empty);


		}
	}

	public void show()
	{
		timeCount = 0;
		Util.show(gameObject);
	}

	public void close()
	{
		Game.GetInstance().session.ArenaSearchCancle();
		StartCoroutine(PopupHide());
	}

	public void ForceClose()
	{
		StartCoroutine(PopupHide());
	}

	IEnumerator PopupShow()
	{
		yield return new WaitForSeconds(0.001f);
		Util.ScaleGameObject(content, new Vector3(1, 1, 1), 0.3f, GoEaseType.BackOut);
	}

	IEnumerator PopupHide()
	{
		Util.ScaleGameObject(content, Vector3.zero, 0.3f, GoEaseType.BackIn);
		// The wait matches the scale tween's duration, so the panel is destroyed only once it has
		// shrunk to zero.
		yield return new WaitForSeconds(0.3f);
		Destroy(gameObject);
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);

		if (eventId == 201)
		{
			UserModel.getInstance().statusSearching = false;
			StartCoroutine(PopupHide());
		}

	}

	public static void ShowPopup()
	{
		GameObject panel = Instantiate(Util.createPrefab("Prefabs/ArenaScene/PanelSearchArena")) as GameObject;
		panel.transform.SetParent(Util.CanvasPopupPanel);

	}
}
