/*
 * Two-button banner that slides down from the top edge. It dismisses itself after 5 seconds as if
 * No were pressed. Either button runs its callback and slides the banner back up. After the slide,
 * the first cached battle invite, if any, is shown, and the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupNotifyDown : MonoBehaviour
{
    public Text message;
    public Text ok_txt;
    public Text no_txt;
    public RectTransform bgr;
    public GameObject content;
    /// <summary>
    /// Set only on the No path, which includes the automatic dismissal.
    /// </summary>
    public bool done = false;

    public CallFunc okCallback;
    public CallFunc noCallback;

    private float heightBase;
    /// <summary>
    /// Counts down from the first Update. After firing it is set to 1000, so it does not fire again
    /// during the 0.5 second hide.
    /// </summary>
    private float timeCountDown = 5;

    public void Init(string msg, string TitleYes, string TitleNo)
    {
        heightBase = message.preferredHeight;
        message.text = msg;
        ok_txt.text = TitleYes;
        no_txt.text = TitleNo;

        // Grows the background by the extra text height, the same way as PopupNotify.
        if (message.preferredHeight > heightBase)
        {
            Vector2 newHeight = bgr.sizeDelta;
            newHeight.y = newHeight.y + (message.preferredHeight - heightBase);
            bgr.sizeDelta = newHeight;
        }
        StartCoroutine(PopupShow());
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timeCountDown -= Time.deltaTime;
        if (this.timeCountDown <= 0)
        {
            timeCountDown = 1000;
            CloseOnclick();
        }
    }

    public IEnumerator PopupShow()
    {
        yield return new WaitForSeconds(0.001f);
        // The target is the world y of the top screen edge, converted from screen space.
        var boundTop = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        Util.MoveGameObjectByWolrdPoint(this.content, new Vector3(0, boundTop.y, 0), 0.5f, GoEaseType.Linear);
    }

    public IEnumerator PopupHide()
    {
        // Hiding aims bgr's height above the top edge in screen units, which moves the banner
        // fully out of view.
        var boundTop = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height + bgr.sizeDelta.y, 0));
        Util.MoveGameObjectByWolrdPoint(this.content, new Vector3(0, boundTop.y, 0), 0.5f, GoEaseType.Linear);
        yield return new WaitForSeconds(0.5f);
        if (UserModel.getInstance().cacheDataInviteBattle.Count > 0)
        {
            // The loop stops after its first key, so at most one invite is shown. Dictionary
            // enumeration order is not defined, so which invite appears first is not fixed.
            foreach (var ii in UserModel.getInstance().cacheDataInviteBattle.Keys)
            {
                Util.InviteJoinBattle(UserModel.getInstance().cacheDataInviteBattle[ii]);
                break;
            }
        }
        Destroy(this.gameObject);
    }

    public void OkOnClick()
    {
        if (okCallback != null)
        {
            // OK runs its callback but leaves done false.
            okCallback.execute();
        }
        timeCountDown = 1000;
        StartCoroutine(PopupHide());
    }

    public void CloseOnclick()
    {
        if (noCallback != null)
        {
            noCallback.execute();
        }
        done = true;
        StartCoroutine(PopupHide());
    }
}
