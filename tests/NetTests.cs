/*
 * Drives the client's socket layer against a loopback TcpListener that stands in as the server.
 * Setup resets the client, gives it the session id "s1" and a NetController, opens the listener on
 * the first call only, and returns its port. Each test connects a K2Socket1 session to that port
 * and takes the accepted stream from Accept. It then either reads what the client wrote, exactly n
 * bytes at a time through Read, or writes frames that Frame builds around bodies from Reply.
 * Recorder components log every event they are handed, so a test can count deliveries per id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using com.proto;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Sockets, framing and event hand-out, through K2Socket1 / InputHandler with a TcpListener as the server.
public class NetTests
{
    /// <summary>
    /// Keeps every (eventId, data) pair passed to ProcessKEvent in arrival order; Count filters by
    /// id, so a lost delivery shows as 0 and a doubled one as 2.
    /// </summary>
    class Recorder : GameStateListener
    {
        public List<(int id, byte[] data)> events = new List<(int, byte[])>();
        public override void ProcessKEvent(int eventId, byte[] data) { events.Add((eventId, data)); }
        public int Count(int id) => events.Count(e => e.id == id);
    }

    /// <summary>
    /// Static, so it is shared by all tests in the class and created only by the first Setup; later
    /// tests reuse its port, and Accept takes the next pending client.
    /// </summary>
    static TcpListener listener;

    static int Setup()
    {
        ClientTests.NewStart();
        // The session id set here is what the expected request frames carry as "s1".
        UserModel.getInstance().mSave.sessionID = "s1";
        new GameObject("NetController").AddComponent<NetController>();
        if (listener == null)
        {
            // Port 0 lets the operating system pick a free port; the real one is read back from
            // LocalEndpoint below.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
        }
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static NetworkStream Accept()
    {
        // AcceptTcpClient blocks until the client's Connect reaches the listener; the 5-second
        // read timeout makes a frame that never comes fail the test with an IOException instead of
        // hanging it.
        NetworkStream s = listener.AcceptTcpClient().GetStream();
        s.ReadTimeout = 5000;
        return s;
    }

    /// <summary>
    /// Loops because one Read may return fewer bytes than asked; a 0 return means the peer closed,
    /// which fails the assertion instead of looping forever.
    /// </summary>
    static byte[] Read(Stream s, int n)
    {
        byte[] b = new byte[n];
        for (int got = 0; got < n;)
        {
            int r = s.Read(b, got, n - got);
            Assert.True(r > 0, "connection closed");
            got += r;
        }
        return b;
    }

    /// <summary>
    /// A frame is the ASCII magic, the body length as 4 big-endian bytes, then the body.
    /// BitConverter gives host byte order, so on a little-endian host the reverse turns length 15
    /// from 0F 00 00 00 into 00 00 00 0F.
    /// </summary>
    static byte[] Frame(string magic, byte[] body)
    {
        byte[] len = BitConverter.GetBytes(body.Length);
        Array.Reverse(len);
        return System.Text.Encoding.ASCII.GetBytes(magic).Concat(len).Concat(body).ToArray();
    }

    /// <summary>
    /// The number is wrapped in a CommonVector and serialized into the data of one Action under the
    /// given service; the whole ResponseData is then serialized as the frame body. Tests parse that
    /// inner data back to read the number.
    /// </summary>
    static byte[] Reply(int service, long number)
    {
        MemoryStream data = new MemoryStream(), body = new MemoryStream();
        new PbMethodSerializer().Serialize(data, new CommonVector { aNumber = { number } });
        ResponseData r = new ResponseData();
        r.actions.Add(new com.proto.Action { service = service, data = data.ToArray() });
        new PbMethodSerializer().Serialize(body, r);
        return body.ToArray();
    }

    [Fact]
    public void RequestGoesOutAsK2FrameOfRequestData()
    {
        int port = Setup();
        K2Socket1 session = Game.GetInstance().session;
        session.Connect("127.0.0.1", port);
        using NetworkStream peer = Accept();

        // The frame must be on the wire at once: 21 bytes = 2 of magic + 4 of length + the 15-byte
        // body.
        session.SendGiftCode("abc");
        // "K2", length 15, RequestData{session "s1", actions [Action{service 124, data CommonVector{aString ["abc"]}}]}
        Assert.Equal(new byte[] { 0x4B, 0x32, 0, 0, 0, 15, 0x0A, 2, 0x73, 0x31, 0x12, 9, 0x08, 124, 0x12, 5, 0x12, 3, 0x61, 0x62, 0x63 }, Read(peer, 21));

        // J109 keep-alive: idle for TIME_PING_IDLE, the connection sends PING_IDLE (RequestData{"s1", [Action{10003}]})
        NetController net = Game.GetInstance().mNetController;
        // timeIdle is set by reflection straight to the threshold, so a single engine frame
        // triggers the keep-alive instead of waiting out the real idle time.
        typeof(NetController).GetField("timeIdle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(net, NetController.TIME_PING_IDLE);
        Engine.Frame();
        Assert.Equal(new byte[] { 0x4B, 0x32, 0, 0, 0, 9, 0x0A, 2, 0x73, 0x31, 0x12, 3, 0x08, 0x93, 0x4E }, Read(peer, 15));
        session.DisconnectSocket();
    }

    [Fact]
    public void ReplySplitOverTwoReadsReachesListenerOnce()
    {
        int port = Setup();
        Recorder rec = new GameObject("rec").AddComponent<Recorder>();
        K2Socket1 session = Game.GetInstance().session;
        session.Connect("127.0.0.1", port);
        using NetworkStream peer = Accept();

        byte[] frame = Frame("K2", Reply(88, 7));
        // The first 9 bytes hold the 6-byte header and only 3 body bytes, so the client has to
        // keep the partial frame until the rest arrives.
        peer.Write(frame, 0, 9);
        peer.Flush();
        Engine.Wait(0.2f);   // the first part is read alone
        peer.Write(frame, 9, frame.Length - 9);
        // A second frame, service 89, follows right behind. Waiting for 89 and then checking that
        // 88 came exactly once catches both a lost and a doubled first frame.
        peer.Write(Frame("K2", Reply(89, 0)));
        Assert.True(Engine.WaitUntil(() => rec.Count(89) == 1, 5));
        Assert.Equal(1, rec.Count(88));
        // The payload of event 88 must parse back to the CommonVector holding 7, proving the
        // reassembled bytes are intact.
        Assert.Equal(7, K2Socket1.parse<CommonVector>(rec.events.First(e => e.id == 88).data).aNumber[0]);
        session.DisconnectSocket();
    }

    [Fact]
    public void K3StateBeforeTheBattleSceneIsKeptForIt()
    {
        int port = Setup();
        UserModel.getInstance().userId = 1;
        UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.CHARACTER, 1);
        UserModel.getInstance().mBattle = new BattleModel { table = BattleTests.OnlineTable(), teamKey = "k" };
        // A server-side GameState on the same table as the client's BattleModel produces the K3
        // state frames that are written to the battle connection.
        GameState server = new GameState();
        server.initServer(BattleTests.OnlineTable(), null);
        server.serverStart(0f);
        server.serverUpdate(0.05f);
        K2Socket1 battle = Game.GetInstance().sessionBattle;
        battle.Connect("127.0.0.1", port);
        using NetworkStream peer = Accept();

        // a bomb is put while the client still loads the scene; the state after it no longer tells of it
        server.serverInput(1, new GameInput { seq = 1, speed = 4f, inputKeys = new List<int> { INPUT.PUT_BOMB, 0, 0 } });
        server.serverUpdate(0.05f);
        // This state goes out while no GameScene exists yet; the wait gives the client time to
        // take it in before the load.
        peer.Write(Frame("K3", server.serverEncode()));
        Engine.Wait(0.2f);
        Engine.LoadScene("GameScene");
        server.serverUpdate(0.05f);
        // The later state no longer carries the bomb, so the assertion below can pass only if the
        // state received before the load was kept and applied to the scene.
        peer.Write(Frame("K3", server.serverEncode()));
        GameScene scene = UnityEngine.Object.FindObjectOfType<GameScene>();
        Assert.True(Engine.WaitUntil(() => scene.gamecore.lstUnit.Values.OfType<Bomb>().Any(), 5));
        battle.DisconnectSocket();
    }

    [Fact]
    public void EventReachesEveryLiveListenerAndNoDestroyedOne()
    {
        // Setup's port goes unused here: the packet is fed straight into a new InputHandler, with
        // no socket.
        Setup();
        Recorder a = new GameObject("a").AddComponent<Recorder>();
        Recorder b = new GameObject("b").AddComponent<Recorder>();
        Recorder c = new GameObject("c").AddComponent<Recorder>();
        UnityEngine.Object.Destroy(b.gameObject);
        // One engine frame lets the destruction of b take effect before the event is handed out.
        Engine.Frame();

        // The counts are checked right after the call returns, with no wait, so the hand-out has
        // to happen inside ProcessPacket.
        new InputHandler().ProcessPacket("K2", new K2Packet(Reply(88, 1)));
        Assert.Equal(1, a.Count(88));
        Assert.Equal(1, c.Count(88));
        Assert.Equal(0, b.Count(88));
    }
}
