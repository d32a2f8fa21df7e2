/*
 * Sends the login server's account requests as HTTP GETs and hands each reply back through Game.
 * Every public call passes a reply key, a path and name/value pairs to request, which escapes the
 * values into a query string and starts a coroutine on the one kept instance. send waits for the
 * download and then calls Game.RequestHttpComplete with the key. Several requests can be in flight
 * at once, and their replies come back in whatever order they finish.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Client of the login server at SERVER_LOGIN: each call is a GET of SERVER_LOGIN + path + "?" + parameters,
/// and its reply goes to every live GameStateListener as RequestHttpComplete(key, text), text "" on failure.
/// </summary>
public class GGHttpRequest : MonoBehaviour
{
    // reply keys; the key is also the request path, except linkAccFB ("linkfb")
    public const string HTTP_SUBMITTING = "config";
    public const string HTTP_LOGIN = "login";
    public const string HTTP_LOGIN_FB = "loginfb";
    public const string HTTP_PLAYNOW = "playnow";
    public const string HTTP_REGISTER = "register";
    public const string HTTP_LINK_ACC = "link";
    public const string HTTP_CHANGE_PASS = "changepass";
    public const string HTTP_UPDATE_PROFILE = "profile";
    public const string HTTP_PACK = "resources";

    /// <summary>
    /// Set by getInstance. The object is created on first use and survives scene loads, so its
    /// coroutines outlive the scene that started them.
    /// </summary>
    static GGHttpRequest instance;

    public string SERVER_LOGIN;

    public static GGHttpRequest getInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("GGHttpRequest");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<GGHttpRequest>();
        }
        return instance;
    }

    // no SIM card on this device
    public static string GetNetworkOperatorName()
    {
        return string.Empty;
    }

    public void getFirstConfig()
    {
        request(HTTP_SUBMITTING, HTTP_SUBMITTING, "version", BemConstants.version);
    }

    public void LoginChosseSever(string user, string pass)
    {
        request(HTTP_LOGIN, HTTP_LOGIN, "username", user, "password", pass);
    }

    public void playNow()
    {
        // the guest account of this device, until the server gave one
        string udid = UserModel.getInstance().mSave.udid;
        // An empty saved value, or the marker "new", means no guest udid is saved yet, so the
        // device's own identifier is sent instead.
        if (string.IsNullOrEmpty(udid) || udid.Equals("new"))
        {
            udid = SystemInfo.deviceUniqueIdentifier;
        }
        request(HTTP_PLAYNOW, HTTP_PLAYNOW, "udid", udid);
    }

    public void LoginFaceBook(string fbId, string fbToken)
    {
        request(HTTP_LOGIN_FB, HTTP_LOGIN_FB, "fbid", fbId, "token", fbToken);
    }

    public void Register(string user, string pass, string phone, string email, string fullName, string birth, string cmnd)
    {
        request(HTTP_REGISTER, HTTP_REGISTER, "username", user, "password", pass, "phone", phone, "email", email,
            "fullname", fullName, "birth", birth, "cmnd", cmnd);
    }

    // links the logged-in guest (or Facebook) account to a user name and password
    public bool LinkAcc(string user, string pass, string phone = "", string email = "", string fullName = "", string birth = "", string cmnd = "")
    {
        request(HTTP_LINK_ACC, HTTP_LINK_ACC, "session", UserModel.getInstance().mSave.sessionID, "username", user, "password", pass,
            "phone", phone, "email", email, "fullname", fullName, "birth", birth, "cmnd", cmnd);
        // The true only means the request was started; success or failure arrives later through
        // RequestHttpComplete.
        return true;
    }

    public bool linkAccFB(string user, string pass)
    {
        // The reply key is HTTP_LINK_ACC, so this reply reaches listeners under the same key as
        // LinkAcc's.
        request(HTTP_LINK_ACC, "linkfb", "session", UserModel.getInstance().mSave.sessionID, "fbid", FBUtilities.facebook.Id,
            "username", user, "password", pass);
        return true;
    }

    public bool changePassWord(string user, string oldPwd, string newPwd)
    {
        request(HTTP_CHANGE_PASS, HTTP_CHANGE_PASS, "username", user, "password", oldPwd, "newpassword", newPwd);
        return true;
    }

    public bool updateProfile(string email, string phone, string user, string pass)
    {
        request(HTTP_UPDATE_PROFILE, HTTP_UPDATE_PROFILE, "username", user, "password", pass, "email", email, "phone", phone);
        return true;
    }

    public void getResouces()
    {
        request(HTTP_PACK, HTTP_PACK);
    }

    // args: name, value, name, value ...
    void request(string key, string path, params string[] args)
    {
        string url = SERVER_LOGIN + path + "?";
        // Walks the pairs, and an odd last name with no value is skipped. Values are escaped and
        // names are not, and a null value becomes empty: with username "bob" and password "a b",
        // the url ends in "login?username=bob&password=a%20b".
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            url += (i > 0 ? "&" : "") + args[i] + "=" + Uri.EscapeDataString(args[i + 1] ?? string.Empty);
        }
        StartCoroutine(send(key, url));
    }

    IEnumerator send(string key, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // A transport error and a successful empty body both end as "", so listeners get the same
        // value for both.
        string text = string.IsNullOrEmpty(www.error) && www.text != null ? www.text : string.Empty;
        if (text.Length == 0)
        {
            Debug.Log("HTTP " + key + " failed: " + www.error);
        }
        Game.GetInstance().RequestHttpComplete(key, text);
    }
}
