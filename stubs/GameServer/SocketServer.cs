// Part of the plain stand-in for the game's servers, not the real server: the socket game server (lobby "K2", battle "K2"/"K3").
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // One TCP connection: the lobby session (bound to its player by svc 50) or a battle session (bound by svc 28).
    // The server never closes it (NET's decision); only Stop does.
    public class Conn
    {
        readonly TcpClient tcp;
        readonly NetworkStream stream;
        public PlayerData player;
        public Match match;
        public bool closed;

        public Conn(TcpClient tcp)
        {
            this.tcp = tcp;
            stream = tcp.GetStream();
        }

        public void Send(params Action[] actions) => Send(new List<Action>(actions));

        public void Send(List<Action> actions)
        {
            var r = new ResponseData();
            r.actions.AddRange(actions);
            Frame("K2", SocketServer.Bytes(r));
        }

        // "K2"/"K3", big-endian body length, body
        public void Frame(string magic, byte[] body)
        {
            byte[] b = new byte[6 + body.Length];
            b[0] = (byte)magic[0];
            b[1] = (byte)magic[1];
            BinaryPrimitives.WriteInt32BigEndian(b.AsSpan(2), body.Length);
            body.CopyTo(b, 6);
            try { lock (this) if (!closed) stream.Write(b, 0, b.Length); }
            catch (Exception) { closed = true; }
        }

        public byte[] Read(int n)
        {
            byte[] b = new byte[n];
            for (int got = 0; got < n;)
            {
                int r = stream.Read(b, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return b;
        }

        public void Close()
        {
            closed = true;
            tcp.Close();
        }
    }

    // Every request and every battle tick runs under one lock (sync), so the state needs no other locking.
    public partial class SocketServer
    {
        readonly Server server;
        readonly object sync = new object();
        readonly Dictionary<int, PlayerData> players = new Dictionary<int, PlayerData>();
        readonly List<Conn> conns = new List<Conn>();
        readonly ListCommonVector informs = new ListCommonVector();   // 78, shown after login; admin "inform"
        TcpListener listener;
        DatabaseModel db;
        volatile bool running;

        public SocketServer(Server server) { this.server = server; }

        public void Start(int port)
        {
            db = DatabaseModel.getInstance();   // on the starting thread: it loads through the engine stand-in
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            running = true;
            new Thread(Accept) { IsBackground = true, Name = "SocketServer" }.Start();
            new Thread(Tick) { IsBackground = true, Name = "BattleTick" }.Start();
        }

        public void Stop()
        {
            running = false;
            listener?.Stop();
            lock (sync) foreach (Conn c in conns) c.Close();
        }

        void Accept()
        {
            while (running)
            {
                TcpClient tcp;
                try { tcp = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                tcp.NoDelay = true;
                var c = new Conn(tcp);
                lock (sync) conns.Add(c);
                new Thread(() => Run(c)) { IsBackground = true, Name = "Conn" }.Start();
            }
        }

        void Run(Conn c)
        {
            try
            {
                while (true)
                {
                    byte[] head = c.Read(6);
                    if (head == null) break;
                    string magic = "" + (char)head[0] + (char)head[1];
                    int length = BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(2));
                    if (length < 0 || length > 1000000) break;
                    byte[] body = c.Read(length);
                    if (body == null) break;
                    lock (sync)
                    {
                        try { Receive(c, magic, body); }
                        catch (Exception e) { Console.Error.WriteLine("socket " + magic + ": " + e); }
                    }
                }
            }
            catch (Exception) { }
            lock (sync)
            {
                c.closed = true;
                conns.Remove(c);
                Closed(c);
            }
        }

        void Receive(Conn c, string magic, byte[] body)
        {
            if (magic == "K3")
            {
                BattleInput(c, body);
                return;
            }
            if (magic != "K2") return;
            RequestData req = K2Socket1.parse<RequestData>(body);
            Account account = server.accounts.BySession(req.session);
            var reply = new List<Action>();
            foreach (Action a in req.actions)
            {
                try { Handle(c, account, a, reply); }
                catch (Exception e) { Console.Error.WriteLine("service " + a.service + ": " + e); }
            }
            if (reply.Count > 0) c.Send(reply);
        }

        void Handle(Conn c, Account account, Action a, List<Action> reply)
        {
            CommonVector v = a.data == null ? new CommonVector() : K2Socket1.parse<CommonVector>(a.data);
            if (a.service == 28 || c.match != null)
            {
                Battle(c, account, a.service, v, reply);
                return;
            }
            if (account == null)
            {
                reply.Add(Act(BemConstants.LOG_OUT, Text("Your session has ended, please log in again.")));
                return;
            }
            PlayerData p = Get(account);
            if (!Lobby(c, p, a.service, v, reply) && !Boss(p, a.service, v, reply) && !Rooms(p, a.service, v, reply) && !Activity(p, a.service, v, reply)
                && !Arena(p, a.service, v, reply) && !Events(p, a.service, v, reply) && !Social(p, a.service, v, reply) && !Clans(p, a.service, v, reply)
                && !Shop(p, a.service, v, reply))
                Console.Error.WriteLine("service " + a.service + " is not served");
        }

        PlayerData Get(Account account)
        {
            if (!players.TryGetValue(account.userId, out PlayerData p))
                players[account.userId] = p = new PlayerData(account);
            return p;
        }

        // a player's state (null before its first session login), for a look from outside
        public PlayerData Find(int userId)
        {
            lock (sync) return players.TryGetValue(userId, out PlayerData p) ? p : null;
        }

        // a connection went away: a lobby one takes its player offline, a battle one takes its player out of the match
        void Closed(Conn c)
        {
            if (c.match != null)
            {
                if (c.player != null && c.match.conns.TryGetValue(c.player.id, out Conn bc) && bc == c)
                {
                    c.match.conns.Remove(c.player.id);
                    if (c.match.started && matches.Contains(c.match)) Out(c.match, c.player);
                }
                return;
            }
            if (c.player != null && c.player.lobby == c) Offline(c.player);
        }

        void Offline(PlayerData p)
        {
            LeaveTeam(p);
            if (p.lobby != null) p.lobby.player = null;
            p.lobby = null;
            p.lastOnline = PlayerData.Now();
        }

        void Push(PlayerData p, params Action[] actions)
        {
            if (p.lobby != null) p.lobby.Send(actions);
        }

        // the admin console (server's standard input): what the client handles as server notices
        public string Command(string line)
        {
            string[] w = line.Trim().Split(' ', 2);
            string arg = w.Length > 1 ? w[1].Trim() : "";
            lock (sync)
            {
                switch (w[0])
                {
                    case "notice":   // 3 SLIDE_MSG to everyone online
                        foreach (PlayerData p in players.Values) Push(p, Act(BemConstants.SLIDE_MSG, new CommonVector { aString = { arg }, aNumber = { 1 } }));
                        return "sent";
                    case "inform":   // 78 list shown after the next logins: "inform TITLE|CONTENT"
                        string[] t = arg.Split('|', 2);
                        informs.aVector.Add(new CommonVector { aNumber = { InformModel.MSG_TYPE_TEXT, 0 }, aString = { t[0], t.Length > 1 ? t[1] : "", "" } });
                        return "added";
                    case "kick":     // 56 LOG_OUT with a message: "kick NAME|MESSAGE"
                        string[] k = arg.Split('|', 2);
                        foreach (PlayerData p in players.Values)
                            if (p.lobby != null && (p.name == k[0] || p.account.username == k[0]))
                            {
                                Push(p, Act(BemConstants.LOG_OUT, Text(k.Length > 1 ? k[1] : "You were logged out.")));
                                Offline(p);
                                return "kicked";
                            }
                        return "not online";
                    case "version":  // the latest client version the login replies announce: "version VERSION URL [force]"
                        string[] u = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        if (u.Length < 2) break;
                        server.latestVersion = u[0];
                        server.latestVersionUrl = u[1];
                        server.forceUpdate = u.Length > 2 && u[2] == "force";
                        return "latest version " + u[0];
                    case "pack":     // an asset pack offered after login: "pack NAME VERSION"
                        string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        if (a.Length < 2 || !int.TryParse(a[1], out _)) break;
                        lock (server.packs) server.packs.Add(a[0] + "_version_" + a[1]);
                        return "offered " + a[0];
                    case "answer":
                    case "give":
                    case "reports":
                    case "boss":
                        return SocialCommand(w[0], arg);
                    case "gems":     // the operator gives a player gems: "gems NAME|N"
                        string[] g = arg.Split('|', 2);
                        foreach (PlayerData p in players.Values)
                            if ((p.name == g[0] || p.account.username == g[0]) && g.Length > 1 && long.TryParse(g[1], out long gems))
                            {
                                p.gem += gems;
                                Push(p, Act(BemConstants.SYNC_MONEYS, Num(p.gem)));
                                return p.name + " has " + p.gem + " gems";
                            }
                        return "no such player";
                    case "online":
                        var names = new List<string>();
                        foreach (PlayerData p in players.Values) if (p.lobby != null) names.Add(p.name);
                        return names.Count + " online: " + string.Join(", ", names);
                }
            }
            return "commands: notice TEXT | inform TITLE|CONTENT | kick NAME|MESSAGE | version VERSION URL [force] | pack NAME VERSION | online"
                + " | answer NAME|TEXT | give NAME|ITEM|COUNT | gems NAME|N | boss NAME|MODE|GATES|FIGHTS | reports | quit";
        }

        public static Action Act(int service, object message = null) =>
            new Action { service = service, data = message == null ? null : Bytes(message) };

        public static CommonVector Num(params long[] n)
        {
            var v = new CommonVector();
            v.aNumber.AddRange(n);
            return v;
        }

        public static CommonVector Text(string s) => new CommonVector { aString = { s } };

        public static byte[] Bytes(object message)
        {
            var ms = new MemoryStream();
            K2Socket1.bs.Serialize(ms, message);
            return ms.ToArray();
        }
    }
}
