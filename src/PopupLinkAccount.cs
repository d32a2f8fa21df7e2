/*
 * Links the current guest or Facebook login to a username and password. onLink checks that the
 * passwords match, picks the HTTP call by login type, and, if the call is accepted, starts a 4
 * second lock that makes onLink and onClose refuse with a toast. Update counts the lock down. The
 * response arrives in RequestHttpComplete under HTTP_LINK_ACC and clears the lock. On success it
 * stores the lowercased username, runs the callback and closes. On failure it shows the server
 * message in a confirm box.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class PopupLinkAccount : GameStateListener
{
    #region Content Delegate
    public delegate void                      PopupLinkAccountDelegate();
    #endregion

    #region Content Inspector
    [SerializeField]
    InputField                                m_InfUsername;
    [SerializeField]
    InputField                                m_InfPwd;
    [SerializeField]
    InputField                                m_InfPwdRepead;
    [SerializeField]
    InputField                                m_InfPhone;
    [SerializeField]
    GameObject                                m_GoContent;
    #endregion

    #region Private member
    /// <summary>
    /// Kept from onLink until the response, so the successful username can be saved.
    /// </summary>
    private string                            username;
    private static float                      MAX_TIME_DELAY              = 4.0f;
    private PopupLinkAccountDelegate          m_LinkSuccessCB;
    /// <summary>
    /// A value above 0 means a link request is in flight. Update counts it down to 0, and a
    /// response clears it at once.
    /// </summary>
    private float                             m_TimeDelay                 = 0;
    private string m_Warning = "Tiến trình liên kết tài khoản đang được xử lý, bạn hãy đợi chút nhé!";
    #endregion

    #region Support function
    //**set callback when linking succeeds
    public void onLinkSuccessCallback(PopupLinkAccountDelegate func)
    {
        m_LinkSuccessCB = func;
    }

    //**Close popup
    public void onClose()
    {
        // Closing is refused while the lock is active, so the response still finds this listener
        // alive.
        m_Warning = I2.Loc.ScriptLocalization.TientrinhlienketdangxulyBanhaydoi;
        if (m_TimeDelay > 0)
        {
            Util.ShowToast(m_Warning, 2);
            return;
        }
        StartCoroutine(Util.PopupScale(this.m_GoContent, Vector3.zero, false, new CallFunc (() => {
            Destroy(this.gameObject);
        })));
    }

    //**link account
    public void onLink()
    {
        m_Warning = I2.Loc.ScriptLocalization.TientrinhlienketdangxulyBanhaydoi;
        if (m_TimeDelay > 0)
        {
            Util.ShowToast(m_Warning, 2);
            return;
        }

        username = m_InfUsername.text;
        string pwd = m_InfPwd.text;
        string pwdRepeat = m_InfPwdRepead.text;

        // The comparison is exact and case-sensitive. Two empty fields count as a match, and the
        // username is not checked here.
        if (pwd.Equals(pwdRepeat))
        {
            bool result = false;
            // Only these two login types send a request. Any other type leaves result false and
            // starts no lock.
            if(UserModel.getInstance().mSave.loginType == SaveData.LOGIN_PLAYNOW)
            {
                result = GGHttpRequest.getInstance().LinkAcc(username, pwd);
            }
            else if(UserModel.getInstance().mSave.loginType == SaveData.LOGIN_FACEBOOk)
            {
                result = GGHttpRequest.getInstance().linkAccFB(username, pwd);
            }

            if (result)
            {
                // For example, an accepted call at time 0 blocks further clicks until Update
                // brings the lock back to 0 about 4 seconds later, or until the response clears it
                // sooner.
                m_TimeDelay = MAX_TIME_DELAY;
            }
        }
        else
        {
            string mgs = I2.Loc.ScriptLocalization.Matkhaunhaplaikhongkhop;
            Util.ShowToast(mgs, 2);
        }

    }

    #endregion

    #region Implementing GameStateListener
    public override void RequestHttpComplete(string key, string text)
    {
        base.RequestHttpComplete(key, text);
        if (key.Equals(GGHttpRequest.HTTP_LINK_ACC))
        {
            // The lock is released whatever status the response carries.
            m_TimeDelay = 0;
            JSONNode jsonNode = JSON.Parse(text);
            // Status 0 means success. The desc text is shown in both cases.
            int resultCode = jsonNode["status"].AsInt;
            string msg = jsonNode["desc"].Value;

            if (resultCode == 0)
            {
                Util.ShowToast(msg, 2.0f);
                // The username is stored lowercased.
                UserModel.getInstance().mSave.usernameLink = username.ToLower();

                if (m_LinkSuccessCB != null) m_LinkSuccessCB();
                // onClose runs after the lock was cleared, so it is not refused.
                onClose();
            }
            else
            {
                string str = I2.Loc.ScriptLocalization.Dong;
                Util.ShowConfirm(msg, null, null, str);
            }
        }
    }
    #endregion

    #region Create static
    public static void showYourSelf(PopupLinkAccountDelegate linkSuccessCallback)
    {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/Common/PopupLinkAccount")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<PopupLinkAccount>().onLinkSuccessCallback(linkSuccessCallback);
    }
    #endregion

    #region Overiding function
    // Use this for initialization
    void Start()
    {
        // The content starts at zero scale, so the scale-in grows it from nothing.
        this.m_GoContent.transform.localScale = Vector3.zero;
        StartCoroutine(Util.PopupScale(this.m_GoContent, Vector3.one, true, null));
    }

    // Update is called once per frame
    void Update()
    {
        if(m_TimeDelay > 0)
        {
            // The countdown is clamped at 0, so the value never goes negative.
            m_TimeDelay -= Time.deltaTime;
            if(m_TimeDelay <= 0)
            {
                m_TimeDelay = 0;
            }
        }
    }

}
#endregion
