// The jobs from the start to the home screen (J1-J17, J26, J107-J110) through the game's own scenes, against the
// stand-in server run in-process (HTTP login API + socket game server).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using com.proto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;
using Action = com.proto.Action;
using Object = UnityEngine.Object;

/// <summary>
/// Class fixture for xUnit: one game server per test class, shared by all of that class's tests. It
/// listens on an HTTP port and a socket port, both picked free on loopback, and is stopped on
/// Dispose.
/// </summary>
public sealed class LobbyServer : IDisposable
{
    public readonly GameServer.Server Server = new GameServer.Server();
    /// <summary>
    /// Kept as a field because ClientTests maps the login host names to it. The socket port is only
    /// passed to Start and is read back later through Server.SocketPort.
    /// </summary>
    public readonly int HttpPort = FreePort();

    public LobbyServer() => Server.Start(HttpPort, FreePort());

    public void Dispose() => Server.Stop();

    /// <summary>
    /// Binding to port 0 makes the OS pick an unused port. The listener is stopped at once so the
    /// server can bind the same number.
    /// </summary>
    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}

// A fresh engine, models and prefs file for each test, the login hosts mapped to the server, and the player's steps.
public abstract class ClientTests : IClassFixture<LobbyServer>, IDisposable
{
    // another device of a player: raw requests on its own connection
    protected sealed class Device : IDisposable
    {
        readonly TcpClient tcp;
        readonly NetworkStream stream;
        readonly string session;

        // session null = a new one (the account's HTTP session is renewed for it)
        public Device(GameServer.Server server, GameServer.Account account, string session = null)
        {
            // When a session is given it is reused as is and the account is not read. Battle
            // relies on this and passes a null account.
            this.session = session ?? server.accounts.NewSession(account);
            tcp = new TcpClient("127.0.0.1", server.SocketPort);
            stream = tcp.GetStream();
            // With a 10 s limit, Next throws an IOException instead of blocking forever when the
            // awaited action never comes.
            stream.ReadTimeout = 10000;
        }

        /// <summary>
        /// Opens a second connection under the same session rather than a new one.
        /// </summary>
        public Device Battle(GameServer.Server server) => new Device(server, null, session);

        /// <summary>
        /// Sends one action under this session, then returns the first reply action of service
        /// reply. When reply is 0 or less it waits for the same service that was asked.
        /// </summary>
        public Action Ask(int service, CommonVector data = null, int reply = 0)
        {
            var req = new RequestData { session = session };
            req.actions.Add(new Action { service = service, data = data == null ? null : GameServer.SocketServer.Bytes(data) });
            byte[] body = GameServer.SocketServer.Bytes(req);
            // Frame header: the bytes 'K' and '2', then the body length in four big-endian bytes.
            // For example, a 300-byte body gives 0, 0, 1, 44.
            stream.Write(new byte[] { (byte)'K', (byte)'2', (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length });
            stream.Write(body);
            return Next(reply > 0 ? reply : service);
        }

        // the next action of that service (K3 frames and other actions are skipped)
        public Action Next(int service)
        {
            while (true)
            {
                byte[] head = Read(6);
                // The body length is rebuilt from bytes 2 to 5 in the same big-endian order that
                // Ask writes.
                byte[] frame = Read((head[2] << 24) | (head[3] << 16) | (head[4] << 8) | head[5]);
                // Only frames with '2' as their second byte are parsed. Other frames are still
                // read in full so the stream stays aligned on the next header.
                Action a = head[1] == '2' ? K2Socket1.parse<ResponseData>(frame).actions.Find(x => x.service == service) : null;
                if (a != null) return a;
            }
        }

        byte[] Read(int n)
        {
            byte[] b = new byte[n];
            // Loops because one Read may return fewer bytes than asked.
            for (int got = 0; got < n;) got += stream.Read(b, got, n - got);
            return b;
        }

        public void Dispose() => tcp.Close();
    }

    protected readonly GameServer.Server server;

    protected ClientTests(LobbyServer fixture)
    {
        server = fixture.Server;
        string host = "=127.0.0.1:" + fixture.HttpPort;
        Environment.SetEnvironmentVariable("UNITY_HOSTS", "api-vn.game.example" + host + ",api.game.example" + host);
        // xUnit builds a new instance for every test, so each test begins with its own NewStart.
        NewStart();
    }

    // as a first start of the game: no objects, new models, a new prefs file
    public static void NewStart()
    {
        // The new path is set before the UserModel below is constructed, so that model reads the
        // empty file. A saved login from another test is never seen.
        Environment.SetEnvironmentVariable("UNITY_PREFS", Path.Combine(Path.GetTempPath(), "test-prefs-" + Guid.NewGuid().ToString("N")));
        Engine.Reset();
        UserModel.Reset();
        UserModel fresh = new UserModel();   // the account and settings of the new prefs file (Reset keeps the old ones)
        // The fields are copied onto the existing singleton instead of replacing it.
        UserModel.getInstance().mSave = fresh.mSave;
        UserModel.getInstance().mSetting = fresh.mSetting;
        I2.Loc.LocalizationManager.CurrentLanguage = "Vietnamese";   // J107 changes it
    }

    public void Dispose()
    {
        // Both the lobby session and the battle session are disconnected before the engine is
        // reset.
        Game.GetInstance().session.DisconnectSocket();
        Game.GetInstance().sessionBattle.DisconnectSocket();
        Engine.Reset();
    }

    /// <summary>
    /// Adds six hex digits of a GUID, for example "Al3f9a0c". Names then do not collide on the
    /// server, which the class's tests share.
    /// </summary>
    protected static string Unique(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 6);
    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    // a popup made from its prefab, after its Start
    protected static T Popup<T>(string clone) where T : Component
    {
        // GetComponent on a missing clone throws, because GameObject.Find then returns null.
        T popup = GameObject.Find(clone).GetComponent<T>();
        Engine.Frame();
        return popup;
    }
    /// <summary>
    /// Asserts false with the text in what when cond does not hold within the limit of 10.
    /// </summary>
    protected static void Until(Func<bool> cond, string what) => Assert.True(Engine.WaitUntil(cond, 10f), what);
    /// <summary>
    /// Matches the whole message exactly against every live Toast.
    /// </summary>
    protected static bool Toast(string msg) => Object.FindObjectsOfType<Toast>().Any(t => t.msg == msg);
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static SaveData Save => UserModel.getInstance().mSave;

    /// <summary>
    /// Uses the default password "pw", which LoginAs also defaults to.
    /// </summary>
    protected GameServer.Account Account(string name, string pass = "pw") => server.accounts.Register(name, pass);

    // another player, whose first character (hero 3) is made from its own device
    protected GameServer.Account Player(string name)
    {
        GameServer.Account a = Account(name);
        FirstCharacter(a, null);
        return a;
    }

    // another player online, in a clan of their own when clan is given (its leader)
    protected Device Other(string name, string clan = null)
    {
        // The returned device stays connected and the caller must dispose it. Every device asks
        // service 50 before any other request.
        GameServer.Account a = Player(name);
        var d = new Device(server, a);
        d.Ask(50, new CommonVector());
        if (clan != null)
        {
            // The clan cost is added straight to the server-side player's gems, so the create
            // request (150, waiting for 175) can be paid.
            server.socket.Find(a.userId).gem += BombConstant.COST_GEM_CREATE_CLAN;
            d.Ask(150, new CommonVector { aNumber = { 2 }, aString = { clan, "slogan" } }, 175);
        }
        return d;
    }

    /// <summary>
    /// Asks 50 and then 57 with hero 3 and the account's username. The device is disposed
    /// afterwards, which closes its connection.
    /// </summary>
    void FirstCharacter(GameServer.Account a, string session)
    {
        using (var device = new Device(server, a, session))
        {
            device.Ask(50, new CommonVector());
            device.Ask(57, new CommonVector { aNumber = { 3 }, aString = { a.username } });
        }
    }

    // J1 + J2: the login scene (its Splash object picks the language and login server) with the first config
    protected PopupLoginEvvaTorController OpenLogin()
    {
        Engine.LoadScene("TeamScene");
        Until(() => UserModel.getInstance().loadRes && Find<PopupLoginEvvaTorController>() != null, "first config");
        return Find<PopupLoginEvvaTorController>();
    }

    protected void LoginAs(string name, string pass = "pw")
    {
        PopupLoginEvvaTorController form = OpenLogin();
        form.inputUserNameLogin.text = name;
        form.inputPassLogin.text = pass;
        form.login();
        // Both checks are needed: a non-empty id alone could be left over from an earlier login,
        // so it must also equal the server's current session for this account.
        Until(() => Save.sessionID != "" && Save.sessionID == server.accounts.ByName(name).sessionId, "login of " + name);
    }

    // J7: the logged-in player enters the game (home, or the first-character popup of a new player)
    protected void Enter()
    {
        // startGame refuses to start while no server is chosen (see J6), so this waits for the
        // server label first.
        Until(() => Find<LoginScene>().currentServer.text != "", "server chosen");
        Find<LoginScene>().startGame();
        Until(() => Scene == "GameSelectScene" || GameObject.Find("PopupSelectCharacter(Clone)") != null, "in the game");
    }

    // home of a new account (name) or of the logged-in one (null); its first character is made on the same session
    protected GameSelectScene Home(string name = null)
    {
        // With a name, a new account is registered and logged in. With null, the current session
        // is used, such as a guest's.
        if (name != null)
        {
            Account(name);
            LoginAs(name);
        }
        // Hero 3 is made on the client's own session before entering, so Enter reaches home
        // instead of the character popup.
        FirstCharacter(server.accounts.BySession(Save.sessionID), Save.sessionID);
        Enter();
        Until(() => Find<GameSelectScene>() != null, "home");
        return Find<GameSelectScene>();
    }

    // J26: a match of the player's new room of that type against a rival device's room; the team key the rival got
    protected string RivalMatch(GameSelectScene home, Device rival, int type)
    {
        // The rival asks 50, then 20 with the room type while waiting for 34, then 25 with no
        // data.
        rival.Ask(50, new CommonVector());
        rival.Ask(20, new CommonVector { aNumber = { type } }, 34);
        rival.Ask(25);
        home.playMode(type);
        if (type != RoomModel.SOLO)
        {
            Until(() => Find<PanelRoom>() != null, "room");
            // The room panel is given one frame after it appears before startGame is called on it.
            Engine.Frame();
            Find<PanelRoom>().startGame();
        }
        Until(() => Scene == "GameScene", "match found");
        // The rival's next action of service 48 carries the team key as its second string.
        return K2Socket1.parse<CommonVector>(rival.Next(48).data).aString[1];
    }
}

public class LobbyJobTests : ClientTests
{
    /// <summary>
    /// Keeps the id of each event it gets. J109 adds it to a new GameObject to see reply 121
    /// delivered.
    /// </summary>
    class Probe : GameStateListener
    {
        public readonly List<int> events = new List<int>();
        public override void ProcessKEvent(int eventId, byte[] data) => events.Add(eventId);
    }

    public LobbyJobTests(LobbyServer fixture) : base(fixture) { }

    [Fact]
    public void J1_SplashPicksLanguageAndLoginServer()
    {
        Engine.LoadScene("TeamScene");
        Engine.Frame();
        // The expected URL holds the host name, not the loopback address that name is mapped to.
        Assert.Equal("http://api-vn.game.example:9010/", GGHttpRequest.getInstance().SERVER_LOGIN);
        Assert.Equal("vi", Save.language);
    }

    [Fact]
    public void J2_LoginScreenGetsConfigAndLogsInAgainByItself()
    {
        string name = Unique("Al");
        Account(name);
        LoginAs(name);
        // Kept so the automatic login below can be seen to produce a new session.
        string first = Save.sessionID;
        Assert.Equal(1, Save.autoLogin);

        OpenLogin();   // a second start: the stored login type logs in again
        Until(() => Save.sessionID != first, "auto-login");
        Assert.Equal(server.accounts.ByName(name).sessionId, Save.sessionID);
    }

    [Fact]
    public void J3_LogInWithPasswordOrFacebook_WrongPasswordRefused()
    {
        string name = Unique("Bea");
        Account(name);
        PopupLoginEvvaTorController form = OpenLogin();
        form.inputUserNameLogin.text = name;
        form.inputPassLogin.text = "bad";
        form.login();
        Until(() => Engine.Show().Contains("Wrong user name or password"), "refused");
        // The refused login leaves no session.
        Assert.Equal("", Save.sessionID);
        Assert.Contains("m_TxtOk: " + I2.Loc.ScriptLocalization.Dong + "\n", Engine.Show());   // one button, the caller's label
        Assert.DoesNotContain("m_TxtNo", Engine.Show());

        form.inputPassLogin.text = "pw";
        form.login();
        Until(() => Save.sessionID != "" && Save.sessionID == server.accounts.ByName(name).sessionId, "logged in");
        Assert.Equal(SaveData.LOGIN_NORMAL, Save.loginType);
        Assert.Equal("127.0.0.1", ServerInfo.mHost);
        Assert.Equal(server.SocketPort, ServerInfo.mPort);

        // The same form is reused for each login type in turn, and each one overwrites loginType.
        form.LoginByFacebook();
        Until(() => Save.loginType == SaveData.LOGIN_FACEBOOk, "Facebook login");
        Assert.Equal(FBUtilities.facebook.Id, server.accounts.BySession(Save.sessionID).facebookId);

        // play now on this device enters its guest account, not the accounts that logged in here
        form.loginGuest();
        Until(() => Save.loginType == SaveData.LOGIN_PLAYNOW, "guest login");
        Assert.True(server.accounts.BySession(Save.sessionID).guest);
    }

    [Fact]
    public void J4_Register_PasswordsThatDifferRefused()
    {
        string name = Unique("Cy");
        PopupLoginEvvaTorController form = OpenLogin();
        form.ShowPopupEvvaTor(1);
        form.inputUserNameRegister.text = name;
        form.inputPassRegister.text = "pw";
        form.inputRePass.text = "other";
        form.RegisterClick();
        // Checked without waiting: the mismatch is refused on the client and no account reaches
        // the server.
        Assert.True(Toast(I2.Loc.ScriptLocalization.Nhapmatkhaukhongchinhxac));
        Assert.Null(server.accounts.ByName(name));

        form.inputRePass.text = "pw";
        form.RegisterClick();
        // A successful registration is seen when the name is copied into the login fields.
        Until(() => form.inputUserNameLogin.text == name, "credentials copied to the login form");
        Assert.True(Toast("Registered, you can log in now"));
        Assert.Equal("pw", server.accounts.ByName(name).password);
    }

    [Fact]
    public void J5_UpdateOfferedThenPacksDownloaded_NoneWithoutThem()
    {
        string name = Unique("Di");
        Account(name);
        LoginAs(name);
        LoginScene login = Find<LoginScene>();
        Until(() => login.panelStart.activeSelf, "start panel");
        Assert.Empty(GGAssetManager.Instance.dictAsset);
        Assert.Equal("", login.labelUpgrade.text);

        // The server is shared by the class, so the finally block puts back the latest version and
        // clears the packs for the other tests.
        server.socket.Command("version 9.9.9 http://download.game.example/client.apk");
        server.socket.Command("pack Heroes 3");
        try
        {
            // Cleared so the pack's arrival can be observed again.
            GGAssetManager.Instance.dictAsset.Clear();
            LoginAs(name);
            login = Find<LoginScene>();
            Until(() => login.labelUpgrade.text.Contains("9.9.9"), "update offered");
            login.cancleUpgrade();
            Until(() => GGAssetManager.Instance.dictAsset.ContainsKey("Heroes") && login.panelStart.activeSelf, "pack downloaded");
            // The cached version 3 matches the "pack Heroes 3" command.
            Assert.True(Caching.IsVersionCached(GGAssetManager.Instance.dictAsset["Heroes"].url, 3));

            GGAssetManager.Instance.dictAsset.Clear();   // the next start takes the pack from the cache
            LoginAs(name);
            login = Find<LoginScene>();
            Until(() => login.labelUpgrade.text.Contains("9.9.9"), "update offered again");
            login.cancleUpgrade();
            Until(() => GGAssetManager.Instance.dictAsset.ContainsKey("Heroes") && login.panelStart.activeSelf, "pack from the cache");
            Assert.NotNull(GGAssetManager.Instance.dictAsset["Heroes"].bundle);
        }
        finally
        {
            server.latestVersion = BemConstants.version;
            server.packs.Clear();
        }
    }

    [Fact]
    public void J6_ChooseServer_EmptyChoiceRefused()
    {
        OpenLogin();
        LoginScene login = Find<LoginScene>();
        // Called before any login, when no server is chosen yet.
        login.startGame();
        Assert.True(Toast(I2.Loc.ScriptLocalization.Chuachonmaychu));
        Assert.False(Game.GetInstance().session.IsSocketConnected());

        string name = Unique("Ed");
        Account(name);
        LoginAs(name);
        login = Find<LoginScene>();
        // Index 0 is shown as "Server 1" and sets serverId 1.
        login.selectServer(0);
        Assert.Equal("Server 1", login.currentServer.text);
        Assert.Equal(server.SocketPort, ServerInfo.mPort);
        Assert.Equal(1, ServerInfo.serverId);
    }

    [Fact]
    public void J7_EnterGame_NewPlayerChoosesCharacter_InformsKept()
    {
        // The title and the content are split at '|'.
        server.socket.Command("inform Welcome|Season one has begun");
        string name = Unique("Flo");
        Account(name);
        LoginAs(name);
        Enter();
        Assert.NotNull(Popup<PopupSelectCharacter>("PopupSelectCharacter(Clone)"));
        Assert.Equal(server.accounts.ByName(name).userId, UserModel.getInstance().userId);
        // Character 0 means no hero was chosen yet.
        Assert.Equal(0, UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.CHARACTER));
        Assert.Contains(MiniModel.Instance.lstInformText, i => i.title == "Welcome" && i.content == "Season one has begun");
    }

    [Fact]
    public void J8_FirstCharacter()
    {
        string name = Unique("Gus");
        Account(name);
        LoginAs(name);
        Enter();
        PopupSelectCharacter popup = Popup<PopupSelectCharacter>("PopupSelectCharacter(Clone)");
        popup.charClick("boy");
        // Sets the input field by its object name through the engine's console.
        Engine.Execute("set m_InputField Gustav");
        popup.doneClick();
        Until(() => Scene == "GameTutorialScene", "tutorial");
        // Choosing "boy" gives hero 3 on both client and server.
        Assert.Equal(3, UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.CHARACTER));
        Assert.Equal("Gustav", UserModel.getInstance().userName);
        GameServer.PlayerData p = server.socket.Find(UserModel.getInstance().userId);
        Assert.Equal("Gustav", p.name);
        Assert.True(p.heroes.ContainsKey(3));
    }

    [Fact]
    public void J9_LogOutFromHome()
    {
        string name = Unique("Hal");
        Home(name).logout();
        Until(() => Scene == "TeamScene", "back to login");
        Assert.Equal(0, Save.autoLogin);
        // After logout the server holds no lobby connection for the player.
        Assert.Null(server.socket.Find(server.accounts.ByName(name).userId).lobby);
    }

    [Fact]
    public void J10_ChangePassword()
    {
        string name = Unique("Ivy");
        Account(name, "old");
        LoginAs(name, "old");
        PopupChangePwd.showYourSelf();
        PopupChangePwd popup = Popup<PopupChangePwd>("PopupChangePwd(Clone)");
        Engine.Execute("set m_OldPwd old");
        Engine.Execute("set m_NewPwd new");
        Engine.Execute("set m_RepeatPwd new");
        popup.changePwd();
        Until(() => Toast("Password changed"), "changed");
        Assert.Equal("new", server.accounts.ByName(name).password);
        Assert.Equal("new", Save.password);
    }

    [Fact]
    public void J11_LinkGuestAccount_TakenNameRefused()
    {
        string taken = Unique("Jo"), name = Unique("Jay");
        Account(taken);
        PopupLoginEvvaTorController form = OpenLogin();
        form.loginGuest();
        Until(() => Save.loginType == SaveData.LOGIN_PLAYNOW && Save.sessionID != "", "guest");
        form.ShowPopupEvvaTor(2);   // the login screen's form
        form.inputUserNameRegister.text = taken;
        // The same value goes into both the password and the repeat fields.
        form.inputPassRegister.text = form.inputRePass.text = "pw";
        form.RegisterClick();
        Until(() => Engine.Show().Contains("User name already exists"), "taken name refused");

        // Home with no name enters on the guest session made above.
        Home().showSetting();   // in the game: the profile's link button
        Find<HistoryPlayer>().onLinkAccount();
        PopupLinkAccount popup = Popup<PopupLinkAccount>("PopupLinkAccount(Clone)");
        Engine.Execute("set m_InfUsername " + name);
        Engine.Execute("set m_InfPwd pw");
        Engine.Execute("set m_InfPwdRepead pw");
        popup.onLink();
        Until(() => Toast("Account linked"), "linked");
        // Link names are stored in lower case on both client and server.
        Assert.Equal(name.ToLower(), Save.usernameLink);
        Assert.Equal(name.ToLower(), server.accounts.BySession(Save.sessionID).usernameLink);
    }

    [Fact]
    public void J12_UpdateEmailAndPhone()
    {
        string name = Unique("Kim");
        Account(name);
        LoginAs(name);
        PopupUpdateInfoController.showYourSelf();
        // The prefab's clone name differs from the class name.
        PopupUpdateInfoController popup = Popup<PopupUpdateInfoController>("PopupUpdateInfoEvvaTor(Clone)");
        popup.inputEmail.text = "kim@example.com";
        popup.inputPhoneNumber.text = "0901";
        popup.SaveOnClick();
        Until(() => Toast("Profile updated"), "updated");
        Assert.Equal("kim@example.com", server.accounts.ByName(name).email);
        Assert.Equal("0901", Save.phone);
    }

    [Fact]
    public void J13_LinkFacebookShowsToast()
    {
        Home(Unique("Lu")).showSetting();
        Find<HistoryPlayer>().LinkFacebook();
        Until(() => Toast("Lienketfbthanhcong"), "linked");
    }

    [Fact]
    public void J14_HomeScreen_InventoryHeroPricesGiftChat()
    {
        Home(Unique("Mo"));
        Until(() => UserModel.getInstance().inventory.getHero(3) != null, "inventory");
        Until(() => !UserModel.getInstance().ExpiredTimeCache(SessionBase.EVENT_ID_SHOP_GET_LIST_HERO), "hero prices");
        Until(() => !MiniModel.Instance.activeGiftModel.needUpdate, "gift status");
        Assert.Equal(0, MiniModel.Instance.activeGiftModel.timeRemain);   // the first gift of the day is ready

        Find<ActiveGift>().onClick();
        // The account starts with 2000 gold (see J15), so taking the gift gives 500.
        Until(() => UserModel.getInstance().getGold() == 2500, "gift taken");
        Until(() => MiniModel.Instance.activeGiftModel.timeRemain > 0, "next gift counting");
    }

    [Fact]
    public void J15_HudShowsTheProfile()
    {
        string name = Unique("Ned");
        Home(name);
        Until(() => Engine.Show().Contains(name), "name shown");
        Assert.Equal(2000, UserModel.getInstance().getGold());
        Assert.Equal(30, UserModel.getInstance().mStamina.count);
    }

    [Fact]
    public void J16_ChatPreviewShowsWorldChat()
    {
        string line = Unique("hello from ");
        GameServer.Account ola = Player(Unique("Ola"));
        using (var device = new Device(server, ola))
        {
            device.Ask(50, new CommonVector());
            server.socket.Find(ola.userId).items[ItemConsumeModel.LOA] = 1;   // world chat spends a loudspeaker
            // The device sends 94 with number 0 and the line, then is closed before the second
            // player's home is opened.
            device.Ask(94, new CommonVector { aNumber = { 0 }, aString = { line } });
        }
        Home(Unique("Pia"));
        Until(() => MiniModel.Instance.lstChatWorldReview.Any(c => c.message == line), "chat preview");
        Until(() => Engine.Show().Contains(line), "shown");
    }

    [Fact]
    public void J17_MyProfileAndWinStats()
    {
        string name = Unique("Quin");
        Home(name).showinfoPlayer();
        Until(() => !UserModel.getInstance().ExpiredTimeCache(DataCache.HISTORY_INFOR), "history reply");
        Assert.Equal(0, UserModel.getInstance().mWinrate.CountWin);
        Assert.Contains(name, Engine.Show());
    }

    [Fact]
    public void J26_SoloSearchStartsAMatchWithTheNextSearcher()
    {
        GameSelectScene home = Home(Unique("Vic"));
        using (var rival = new Device(server, Player(Unique("Wes"))))
        {
            string key = RivalMatch(home, rival, RoomModel.SOLO);
            // The client receives the same team key as the rival.
            Assert.Equal(key, UserModel.getInstance().mBattle.teamKey);
            Assert.Equal(2, UserModel.getInstance().mBattle.table.aUnitAdd.Count);
            // The rival's second connection asks 28 with the key. The match counts as started once
            // the client's server time is above zero.
            using (Device table = rival.Battle(server))
            {
                table.Ask(28, new CommonVector { aString = { key } });
                Until(() => Find<GameScene>().gamecore.server_time > 0f, "match started");
            }
        }
    }

    [Fact]
    public void J107_LanguageReachesTheServer()
    {
        Home(Unique("Sid")).showSetting();
        Find<HistoryPlayer>().btnLanguageClicked();
        // Read after the click, and read again on each check, until the server stores the new
        // language.
        GameServer.PlayerData p = server.socket.Find(UserModel.getInstance().userId);
        Until(() => p.language == "en", "language sent");
        Assert.Equal("en", Save.language);
    }

    [Fact]
    public void J108_HelpAndContact()
    {
        OpenLogin();
        Find<LoginScene>().HelpClick();
        Assert.NotNull(Find<HelpInfoController>());
    }

    [Fact]
    public void J109_ReplyRouted_LoadingHidden_LostConnectionNoticed()
    {
        Home(Unique("Tia"));
        // The list reference is kept while the component records into it.
        List<int> replies = new GameObject("Probe").AddComponent<Probe>().events;
        // Asks for the player's own history. Reply 121 must reach the probe, and the loading
        // indicator must be hidden afterwards.
        Game.GetInstance().session.GetHistoryPlayer(UserModel.getInstance().userId);
        Until(() => replies.Contains(121), "reply");
        Assert.False(Game.GetInstance().mNetController.loading.activeSelf);

        // The server closes the player's lobby connection.
        server.socket.Find(UserModel.getInstance().userId).lobby.Close();
        Until(() => Engine.Show().Contains(I2.Loc.ScriptLocalization.KhongtheketnoimangVuilongketnoilai), "connection lost");
    }

    [Fact]
    public void J110_ServerNoticeAndLoginElsewhere()
    {
        string name = Unique("Uma");
        Home(name);
        server.socket.Command("notice Maintenance at noon");
        Until(() => Object.FindObjectsOfType<PopupSlideMessage>().Length > 0 && Engine.Show().Contains("Maintenance at noon"), "notice");

        // A new device makes a new session for the same account. Its request 50 logs this client
        // out and clears autoLogin.
        using (var device = new Device(server, server.accounts.ByName(name)))
        {
            device.Ask(50, new CommonVector());
            Until(() => Engine.Show().Contains("Your account has logged in on another device."), "logged out here");
            Assert.Equal(0, Save.autoLogin);
        }
    }
}
