/*
 * Shows a searching panel while a clan-war match is sought. It scales in on start and accumulates
 * elapsed time each frame. Once the count reaches 60 it shows a toast and cancels the match
 * through the session, and a server event can also close it. In every case the panel is destroyed
 * after its scale-out animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelSearchWarClan : GameStateListener {
    public GameObject content;
    public Text labelTime;
    private long timeCount;
    private long timeNow;
    void Start()
    {
        StartCoroutine(PopupShow());
        timeNow = DateTime.Now.Ticks;
    }

  void Update () {
        if (Timer.calculatingTimePass(timeNow) > 0)
        {
            long timeSubNow = Timer.calculatingTimePass(timeNow);            
            // timeNow is re-read after each step, so every interval is counted only once.
            timeCount += timeSubNow;
            timeNow = DateTime.Now.Ticks;
            if (timeCount >= 60)
            {                
                // Reset before close, so the timeout fires only once while the hide animation
                // runs.
                timeCount = 0;
                Util.ShowToast("Không tìm thấy đối thủ. Bạn hãy thử lại", 2f);
                close();
            }
            labelTime.text = "" + Timer.calculatingTimeDisplay(timeCount, "mm/ss", string.Empty, string.Empty, string.Empty);
        }
  }

    public void show()
    {
        timeCount = 0;
        Util.show(gameObject);
    }

    public void close()
    {
        // close cancels the match on the server, whereas ForceClose only hides the panel.
        Game.GetInstance().session.DestroyMatchBattleWarClan(UserModel.getInstance().warClan.myRoomId);
        StartCoroutine(PopupHide());
    }

    public void ForceClose()
    {
        StartCoroutine(PopupHide());
    }

	IEnumerator PopupShow()
	{
	    yield return new WaitForSeconds(0.001f);
		Util.ScaleGameObject(content, new Vector3(1f,1f,1f),0.3f,GoEaseType.BACK_OUT);	
	}

	IEnumerator PopupHide()
	{			
		Util.ScaleGameObject(content, Vector3.zero, 0.3f, GoEaseType.BACK_IN);	
		yield return new WaitForSeconds(0.3f);
		// The panel is destroyed after the 0.3 second scale-out, so show() cannot bring it back
		// afterwards; ShowPopup builds a new one.
		Destroy(gameObject);
	}
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if(eventId == 229)
        {
            UserModel.getInstance().statusSearching = false;
            StartCoroutine(PopupHide());
        }
    }

    public static void ShowPopup()
    {
        GameObject go = (GameObject)Instantiate(Util.createPrefab("Prefabs/WarClanScene/PanelSearchWarClan"));
        go.transform.SetParent(Util.CanvasPopupPanel);
    }
}
