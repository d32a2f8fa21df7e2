// Tests of the HTTP login API (J2-J5, J10-J12): the client's GGHttpRequest, reached as the program reaches it
// (SplashScene's URL, host mapped by UNITY_HOSTS), against the stand-in server run in-process.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using SimpleJSON;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public sealed class LoginHttpServer : IDisposable
{
    public readonly GameServer.Server Server = new GameServer.Server();
    public readonly int SocketPort = LoginHttpTests.FreePort();

    public LoginHttpServer()
    {
        int httpPort = LoginHttpTests.FreePort();
        Server.Start(httpPort, SocketPort);
        Environment.SetEnvironmentVariable("UNITY_HOSTS", "api-vn.game.example=127.0.0.1:" + httpPort);
    }

    public void Dispose() => Server.Stop();
}

public class LoginHttpTests : IClassFixture<LoginHttpServer>, IDisposable
{
    class Listener : GameStateListener
    {
        public readonly List<KeyValuePair<string, string>> replies = new List<KeyValuePair<string, string>>();
        public override void RequestHttpComplete(string key, string text) => replies.Add(new KeyValuePair<string, string>(key, text));
    }

    readonly LoginHttpServer fixture;
    readonly Listener listener;
    readonly GGHttpRequest http;

    public LoginHttpTests(LoginHttpServer fixture)
    {
        this.fixture = fixture;
        Engine.Reset();
        UserModel.Reset();
        http = GGHttpRequest.getInstance();
        http.SERVER_LOGIN = "http://api-vn.game.example:9010/";   // as SplashScene sets it
        listener = new GameObject("Listener").AddComponent<Listener>();
    }

    public void Dispose() => Engine.Reset();

    internal static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static string Unique(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 6);

    string Text(string key)
    {
        Assert.True(Engine.WaitUntil(() => listener.replies.Count > 0, 10f), "no reply for " + key);
        KeyValuePair<string, string> r = listener.replies[0];
        listener.replies.Clear();
        Assert.Equal(key, r.Key);
        return r.Value;
    }

    JSONNode Reply(string key)
    {
        string text = Text(key);
        Assert.NotEqual("", text);
        return JSON.Parse(text);
    }

    void AssertStatus(string key, int status)
    {
        JSONNode r = Reply(key);
        Assert.Equal(status, r["status"].AsInt);
        Assert.NotEqual("", r["desc"].Value);   // shown as toast or confirm
    }

    JSONNode Login(string user, string pass)
    {
        http.LoginChosseSever(user, pass);
        JSONNode r = Reply(GGHttpRequest.HTTP_LOGIN);
        Assert.Equal(0, r["status"].AsInt);
        return r;
    }

    [Fact]
    public void FirstConfigAndResources()
    {
        http.getFirstConfig();
        JSONNode config = Reply(GGHttpRequest.HTTP_SUBMITTING);
        Assert.False(config["on"].AsBool);
        Assert.True(config["loadRes"].AsBool);
        Assert.Equal(0, config["inputCount"].AsInt);

        http.getResouces();
        JSONNode pack = Reply(GGHttpRequest.HTTP_PACK);
        Assert.Equal(0, pack["assetFiles"].AsArray.Count);
        Assert.Equal("", pack["urlPrefix"].Value);
    }

    [Fact]
    public void RegisterThenLogin_WrongPasswordAndTakenName()
    {
        string name = Unique("Tom");
        http.Register(name, "pw", "", "", "", "", "");
        AssertStatus(GGHttpRequest.HTTP_REGISTER, 0);
        http.Register(name.ToLower(), "other", "", "", "", "", "");
        AssertStatus(GGHttpRequest.HTTP_REGISTER, 2);

        http.LoginChosseSever(name, "wrong");
        AssertStatus(GGHttpRequest.HTTP_LOGIN, 1);

        JSONNode r = Login(name.ToLower(), "pw");
        Assert.Equal("", r["desc"].Value);   // a desc would open a dialog even on success
        Assert.Equal(name, r["username"].Value);
        Assert.Equal("1.4.9", r["latestVersion"].Value);
        JSONNode server = r["servers"].AsArray[0];
        Assert.Equal("127.0.0.1:" + fixture.SocketPort, server["address"].Value);
        Assert.True(server["selected"].AsBool);
        Assert.Equal(name, fixture.Server.accounts.BySession(r["sessionId"].Value).username);
    }

    [Fact]
    public void PlayNowThenLinkAccount_BothForms()
    {
        string taken = Unique("Taken"), name = Unique("Ann");
        http.Register(taken, "pw", "", "", "", "", "");
        AssertStatus(GGHttpRequest.HTTP_REGISTER, 0);

        SaveData save = UserModel.getInstance().mSave;
        save.udid = "new";
        http.playNow();
        JSONNode guest = Reply(GGHttpRequest.HTTP_PLAYNOW);
        Assert.Equal(0, guest["status"].AsInt);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, guest["udid"].Value);
        save.sessionID = guest["sessionId"].Value;

        http.LinkAcc(taken, "pw", "", "", "", "", "");
        AssertStatus(GGHttpRequest.HTTP_LINK_ACC, 2);
        Assert.True(http.LinkAcc(name, "pw"));
        AssertStatus(GGHttpRequest.HTTP_LINK_ACC, 0);
        http.LinkAcc(Unique("Again"), "pw", "0901", "", "", "", "");
        AssertStatus(GGHttpRequest.HTTP_LINK_ACC, 5);

        JSONNode linked = Login(name, "pw");
        Assert.Equal(name.ToLower(), linked["usernameLink"].Value);
        Assert.Equal(guest["username"].Value, linked["username"].Value);

        save.udid = guest["udid"].Value;
        http.playNow();
        Assert.Equal(guest["username"].Value, Reply(GGHttpRequest.HTTP_PLAYNOW)["username"].Value);
    }

    [Fact]
    public void FacebookLoginThenLinkFacebook()
    {
        string fbId = Environment.GetEnvironmentVariable("FB_TEST_ID");
        Environment.SetEnvironmentVariable("FB_TEST_ID", "1" + new System.Random().Next(100000000));   // a new Facebook user
        try
        {
            FBUtilities.Reset();
            object signedIn = null;
            FBUtilities.facebook.Login(data => signedIn = data);
            Assert.NotNull(signedIn);
            Assert.False(string.IsNullOrEmpty(FBUtilities.facebook.Token));
            Assert.False(string.IsNullOrEmpty(FBUtilities.facebook.Name));
            Assert.Empty(FBUtilities.facebook.Friends);
        }
        finally
        {
            Environment.SetEnvironmentVariable("FB_TEST_ID", fbId);
        }

        http.LoginFaceBook(FBUtilities.facebook.Id, FBUtilities.facebook.Token);
        JSONNode r = Reply(GGHttpRequest.HTTP_LOGIN_FB);
        Assert.Equal(0, r["status"].AsInt);
        GameServer.Account account = fixture.Server.accounts.BySession(r["sessionId"].Value);
        Assert.Equal(FBUtilities.facebook.Id, account.facebookId);

        UserModel.getInstance().mSave.sessionID = r["sessionId"].Value;
        string name = Unique("Fay");
        Assert.True(http.linkAccFB(name, "pw"));
        AssertStatus(GGHttpRequest.HTTP_LINK_ACC, 0);
        Assert.Equal(account.username, Login(name, "pw")["username"].Value);
    }

    [Fact]
    public void ChangePasswordAndUpdateProfile()
    {
        string name = Unique("Pat");
        http.Register(name, "old", "", "", "", "", "");
        AssertStatus(GGHttpRequest.HTTP_REGISTER, 0);

        Assert.True(http.changePassWord(name, "bad", "new"));
        AssertStatus(GGHttpRequest.HTTP_CHANGE_PASS, 1);
        http.changePassWord(name, "old", "new");
        AssertStatus(GGHttpRequest.HTTP_CHANGE_PASS, 0);

        Assert.True(http.updateProfile("pat@example.com", "0901", name, "new"));
        AssertStatus(GGHttpRequest.HTTP_UPDATE_PROFILE, 0);

        JSONNode r = Login(name, "new");
        Assert.Equal("pat@example.com", r["email"].Value);
        Assert.Equal("0901", r["mobile"].Value);
        http.LoginChosseSever(name, "old");
        AssertStatus(GGHttpRequest.HTTP_LOGIN, 1);
    }

    [Fact]
    public void NoServer_RepliesEmptyText()
    {
        http.SERVER_LOGIN = "http://127.0.0.1:" + FreePort() + "/";
        http.getFirstConfig();
        Assert.Equal("", Text(GGHttpRequest.HTTP_SUBMITTING));
    }
}
