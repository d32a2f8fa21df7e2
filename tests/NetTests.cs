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
    public class Recorder : GameStateListener
    {
        public List<(int id, byte[] data)> events = new List<(int, byte[])>();
        public override void ProcessKEvent(int eventId, byte[] data) { events.Add((eventId, data)); }
        public int Count(int id) => events.Count(e => e.id == id);
    }

    // Stands in for GameScene as the receiver of battle state ("K3").
    public class BattleProbe : GameScene
    {
        public List<(int id, byte[] data)> events = new List<(int, byte[])>();
        public override void Awake() { }
        void Start() { }
        public override void Update() { }
        void FixedUpdate() { }
        void LateUpdate() { }
        public override void ProcessKEvent(int eventId, byte[] data) { events.Add((eventId, data)); }
    }

    static TcpListener listener;

    static int Setup()
    {
        Engine.Reset();
        UserModel.Reset();
        UserModel.getInstance().mSave.sessionID = "s1";
        new GameObject("NetController").AddComponent<NetController>();
        if (listener == null)
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
        }
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static NetworkStream Accept()
    {
        NetworkStream s = listener.AcceptTcpClient().GetStream();
        s.ReadTimeout = 5000;
        return s;
    }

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

    static byte[] Proto(object o)
    {
        MemoryStream ms = new MemoryStream();
        new PbMethodSerializer().Serialize(ms, o);
        return ms.ToArray();
    }

    static byte[] Frame(string magic, byte[] body)
    {
        byte[] len = BitConverter.GetBytes(body.Length);
        Array.Reverse(len);
        return System.Text.Encoding.ASCII.GetBytes(magic).Concat(len).Concat(body).ToArray();
    }

    static byte[] Reply(int service, object payload)
    {
        ResponseData r = new ResponseData();
        r.actions.Add(new com.proto.Action { service = service, data = payload == null ? null : Proto(payload) });
        return Proto(r);
    }

    static Recorder Listener(string name) => new GameObject(name).AddComponent<Recorder>();

    [Fact]
    public void RequestGoesOutAsK2FrameOfRequestData()
    {
        int port = Setup();
        K2Socket1 session = Game.GetInstance().session;
        session.Connect("127.0.0.1", port);
        using NetworkStream peer = Accept();

        session.logout();
        // "K2", length 8, RequestData{session "s1" (1), actions (2) [Action{service 56 (1)}]}
        Assert.Equal(new byte[] { 0x4B, 0x32, 0, 0, 0, 8, 0x0A, 2, 0x73, 0x31, 0x12, 2, 0x08, 56 }, Read(peer, 14));

        session.SendGiftCode("abc");
        byte[] head = Read(peer, 6);
        Assert.Equal("K2", System.Text.Encoding.ASCII.GetString(head, 0, 2));
        RequestData req = K2Socket1.parse<RequestData>(Read(peer, (head[4] << 8) | head[5]));
        Assert.Equal("s1", req.session);
        Assert.Equal(124, Assert.Single(req.actions).service);
        Assert.Equal(new[] { "abc" }, K2Socket1.parse<CommonVector>(req.actions[0].data).aString);
        session.DisconnectSocket();
    }

    [Fact]
    public void ReplySplitOverTwoReadsReachesListenerOnce()
    {
        int port = Setup();
        Recorder rec = Listener("rec");
        K2Socket1 session = Game.GetInstance().session;
        session.Connect("127.0.0.1", port);
        using NetworkStream peer = Accept();
        Assert.True(Engine.WaitUntil(() => rec.Count(-1) == 1, 5));

        CommonVector v = new CommonVector();
        v.aNumber.Add(7);
        byte[] frame = Frame("K2", Reply(88, v));
        peer.Write(frame, 0, 9);
        peer.Flush();
        Engine.Wait(0.3f);
        Assert.Equal(0, rec.Count(88));
        peer.Write(frame, 9, frame.Length - 9);
        Assert.True(Engine.WaitUntil(() => rec.Count(88) > 0, 5));
        Engine.Wait(0.3f);
        Assert.Equal(1, rec.Count(88));
        Assert.Equal(7, K2Socket1.parse<CommonVector>(rec.events.First(e => e.id == 88).data).aNumber[0]);
        session.DisconnectSocket();
    }

    [Fact]
    public void K3FrameReachesTheBattle()
    {
        int port = Setup();
        UserModel.getInstance().mBattle = new BattleModel();
        BattleProbe probe = new GameObject("GameScene").AddComponent<BattleProbe>();
        UserModel.getInstance().mBattle.mGame = probe;
        K2Socket1 battle = Game.GetInstance().sessionBattle;
        battle.Connect("127.0.0.1", port);
        using NetworkStream peer = Accept();

        peer.Write(Frame("K3", new byte[] { 1, 2, 3 }));
        Assert.True(Engine.WaitUntil(() => probe.events.Count > 0, 5));
        Assert.Equal(30, probe.events[0].id);
        Assert.Equal(new byte[] { 1, 2, 3 }, probe.events[0].data);
        battle.DisconnectSocket();
    }

    [Fact]
    public void EventReachesEveryLiveListenerAndNoDestroyedOne()
    {
        Setup();
        Recorder a = Listener("a"), b = Listener("b"), c = Listener("c");
        UnityEngine.Object.Destroy(b.gameObject);
        Engine.Frame();

        new InputHandler().ProcessPacket("K2", new K2Packet(Reply(88, null)));
        Assert.Equal(1, a.Count(88));
        Assert.Equal(1, c.Count(88));
        Assert.Equal(0, b.Count(88));
    }
}
