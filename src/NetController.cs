using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the prefab Prefabs/Common/NetController, kept across scenes. Each frame it runs what the
/// sockets received; it shows the loading indicator while a reply is awaited (any reply hides
/// it), the lost-connection notice, loads scenes and hands re-queued packets to the next scene.
/// </summary>
public class NetController : MonoBehaviour
{
    // showLoading waits this long before the indicator appears
    public const float TIME_DELAY_LOADING = 0.5f;
    // with no reply after this long the wait ends and onCannotReceiveDataCallback runs
    public const float TIME_OUT_LOADING = 15f;
    // the lobby connection sends PING_IDLE after this long with no request sent
    public const float TIME_PING_IDLE = 30f;

    public GameObject loading;

    float timeWait = -1f;
    float timeShow;
    float timeIdle;
    Action cannotReceiveCallback;
    List<PackageData> lstPackage = new List<PackageData>();
    string sceneLoading;
    bool disconnected;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Game.GetInstance().mNetController = this;
        Util.hide(loading);
    }

    void Update()
    {
        // Packets re-queued by the last scene go out once the scene it asked for is loaded.
        if (lstPackage.Count > 0 && SceneManager.GetActiveScene().name == sceneLoading)
        {
            List<PackageData> packages = lstPackage;
            lstPackage = new List<PackageData>();
            for (int i = 0; i < packages.Count; i++)
            {
                Game.GetInstance().ProcessKEvent(packages[i].serviceId, packages[i].data);
            }
        }

        UniversalSocket.processQueue();

        // keep-alive: a request sent (showLoading) resets the idle time; none is sent during a battle (blockSend)
        timeIdle += Time.deltaTime;
        if (timeIdle >= TIME_PING_IDLE && UserModel.getInstance().mBattle == null && Game.GetInstance().session.IsSocketConnected())
        {
            timeIdle = 0f;
            Game.GetInstance().session.sendPingIdle();
        }

        if (timeWait >= 0f)
        {
            timeWait += Time.deltaTime;
            if (timeWait >= timeShow)
            {
                Util.show(loading);
            }
            if (timeWait >= TIME_OUT_LOADING)
            {
                Action callback = cannotReceiveCallback;
                hiddenLoading();
                if (callback != null)
                    callback();
                else
                    Util.ShowToast(ScriptLocalization.KhongnhandulieuThulaisau);
            }
        }
    }

    public void showLoading()
    {
        timeIdle = 0f;
        if (timeWait < 0f)
        {
            timeWait = 0f;
            timeShow = TIME_DELAY_LOADING;
        }
    }

    public void showLoadingNow()
    {
        timeIdle = 0f;
        if (timeWait < 0f)
        {
            timeWait = 0f;
        }
        timeShow = 0f;
        Util.show(loading);
    }

    public void hiddenLoading()
    {
        timeWait = -1f;
        cannotReceiveCallback = null;
        Util.hide(loading);
    }

    /// <summary>
    /// What to do, instead of the toast, if the awaited reply does not come.
    /// </summary>
    public void onCannotReceiveDataCallback(Action callback)
    {
        cannotReceiveCallback = callback;
    }

    /// <summary>
    /// Shown once until the next scene load; its OK logs out to the login scene.
    /// </summary>
    public void showDisconected()
    {
        hiddenLoading();
        if (disconnected)
            return;
        disconnected = true;
        Util.ShowLogout(ScriptLocalization.KhongtheketnoimangVuilongketnoilai);
    }

    /// <summary>
    /// Leaving the battle scene ends the battle, so the lobby session sends again.
    /// </summary>
    public void loadScene(string sceneName)
    {
        if (sceneName != "GameScene" && UserModel.getInstance().mBattle != null)
        {
            UserModel.getInstance().mBattle = null;
            Game.GetInstance().sessionBattle.DisconnectSocket();
        }
        disconnected = false;
        sceneLoading = sceneName;
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Hands the packet again to the listeners of the scene being loaded.
    /// </summary>
    public void addPackage(int eventId, byte[] data)
    {
        lstPackage.Add(new PackageData(eventId, data));
    }
}
