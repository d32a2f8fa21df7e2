/*
 * Two-button confirm box. Init sets the message and labels, hides any button whose label is empty,
 * lets a tall message widen the box, and scales the content in. Either button runs its callback,
 * which the caller assigns through the public fields, then scales the box out and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupConfirm : MonoBehaviour
{
    #region Content Inspector
    [SerializeField]
    ContentSizeFitter         m_ContentSizeFitter;
    [SerializeField]
    Text                      m_TxtMessage;
    [SerializeField]
    Text                      m_TxtOk;
    [SerializeField]
    Text                      m_TxtNo;
    [SerializeField]
    GameObject                m_GoContent;
    #endregion

    #region Private member
    private static float      MAX_HEIGHT   = 300;
    private bool              m_IsClosing  = false;
    #endregion

    #region Public member
    public CallFunc           okCallback;
    public CallFunc           noCallback;
    #endregion

    #region Support function
    public void Init(string msg, string ok = "Đồng ý", string no = "Hủy")
    {
        m_TxtMessage.text = msg;
        if(string.IsNullOrEmpty(ok))
        {
            // Each button is taken to be the parent of its label, so the whole button is hidden or
            // shown, not just its text.
            Util.hide(m_TxtOk.transform.parent.gameObject);
        }else
        {
            Util.show(m_TxtOk.transform.parent.gameObject);
            m_TxtOk.text = ok;
        }

        if(string.IsNullOrEmpty(no))
        {
            Util.hide(m_TxtNo.transform.parent.gameObject);
        } else
        {
            Util.show(m_TxtNo.transform.parent.gameObject);
            m_TxtNo.text = no;
        }

        // A message taller than 300 switches the fitter to preferred horizontal size, so the box
        // width follows the text.
        if (m_TxtMessage.preferredHeight > MAX_HEIGHT)
        {
            m_ContentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        }

        StartCoroutine(PopupShow());
    }

    // Use this for initialization
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator PopupShow()
    {
        // The scale-in tween starts after a short wait instead of running directly inside Init.
        yield return new WaitForSeconds(0.001f);
        Util.ScaleGameObject(this.m_GoContent, new Vector3(1, 1, 1), 0.3f, GoEaseType.BackOut);
    }

    IEnumerator PopupHide()
    {
        Util.ScaleGameObject(this.m_GoContent, Vector3.zero, 0.3f, GoEaseType.BackIn);
        // The wait matches the 0.3 second tween, so the object is destroyed only once the shrink
        // has finished.
        yield return new WaitForSeconds(0.3f);
        Destroy(this.gameObject);
    }
    #endregion

    #region On Click event
    public void OkOnClick()
    {
        if (m_IsClosing) return;
        m_IsClosing = true;
        if (okCallback != null)
        {
            // The callback runs while the popup still exists, before the hide animation starts.
            okCallback.execute();
        }
        StartCoroutine(PopupHide());
    }

    public void CloseOnclick()
    {
        if (m_IsClosing) return;
        m_IsClosing = true;
        if (noCallback != null)
        {
            noCallback.execute();
        }
        StartCoroutine(PopupHide());
    }
    #endregion
}
