/*
 * One-button notice. Init grows the background by the extra height the new message needs, then
 * scales the content in. Closing runs the optional callback, scales the content out and destroys
 * the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupNotify : MonoBehaviour {
    public Text  message;
    public RectTransform bgr;
    public GameObject  content;

    private CallFunc callback;
    private float heightBase;

    public void Init(string msg, CallFunc cb = null)
    {
        // The base height is measured from the prefab's text before it is replaced. For example, a
        // base of 40 and a new preferred height of 100 make the background 60 taller. Shorter text
        // never shrinks it.
        heightBase = message.preferredHeight;
        message.text = msg;
        if(message.preferredHeight > heightBase)
        {
            Vector2 newHeight = bgr.sizeDelta;
            newHeight.y = newHeight.y + (message.preferredHeight - heightBase);
            bgr.sizeDelta = newHeight;
        }
        StartCoroutine(PopupShow());

        // A null cb leaves the stored callback as it was, so closing runs nothing unless one was
        // set.
        if(cb != null)
        {
            callback = cb;
        }
    }

    // Use this for initialization
    void Awake () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator PopupShow()
    {
        yield return new WaitForSeconds(0.001f);
        Util.ScaleGameObject(this.content, new Vector3(1, 1, 1), 0.3f, GoEaseType.BackOut);
    }

    IEnumerator PopupHide()
    {
        Util.ScaleGameObject(this.content, Vector3.zero, 0.3f, GoEaseType.BackIn);
        // The wait matches the 0.3 second shrink, so the object is destroyed after the animation
        // ends.
        yield return new WaitForSeconds(0.3f);
        Destroy(this.gameObject);
    }

    public void CloseOnclick(){
        if(callback != null)
        {
            callback.execute();
        }
        StartCoroutine(PopupHide());
    }
}
