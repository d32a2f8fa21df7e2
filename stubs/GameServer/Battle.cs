// Part of the plain stand-in for the game's servers, not the real server: online matches, run by the client's own battle core (GameState).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.proto;
using UnityEngine;
using Action = com.proto.Action;

namespace GameServer
{
    public class Match
    {
        public string key = Guid.NewGuid().ToString("N");
        public int type, activity, gate;   // RoomModel type (HOATDONG for activities: action id and gate level)
        public readonly Dictionary<int, float> monsters = new Dictionary<int, float>();   // monster unit id -> max hp
        public readonly List<PlayerData> players = new List<PlayerData>();
        public readonly Dictionary<int, int> teamOf = new Dictionary<int, int>();
        public readonly Dictionary<int, Conn> conns = new Dictionary<int, Conn>();   // battle connections (svc 28)
        public readonly List<Team> rooms = new List<Team>();
        public ProtoInitTable table;
        public GameState core;
        public bool started;
        public DateTime created = DateTime.UtcNow;
    }

    // Battle entry as NET decided: 48 + 27 on the lobby socket; the battle socket is a new connection to the same port,
    // bound to the match by its first request 28 (session + team key). The core ticks at 20 Hz and its state goes out as "K3".
    public partial class SocketServer
    {
        public const float TICK = 0.05f, START_DELAY = 3f, TEAM_START_DELAY = 5f;   // the counts GameScene shows
        readonly List<Match> matches = new List<Match>();

        Match StartMatch(int type, int mapId, int mode, List<List<PlayerData>> sides, params Team[] rooms)
        {
            int level = int.MaxValue;
            foreach (List<PlayerData> side in sides) foreach (PlayerData p in side) level = Math.Min(level, p.level);
            string json = mapId > 0 ? MapJson(mapId) : null;
            if (json == null)
            {
                var maps = db.lstMap.FindAll(m => m.unlock_level <= level && MapJson(m.id) != null);
                mapId = maps.Count > 0 ? maps[new System.Random().Next(maps.Count)].id : 1;
                json = MapJson(mapId);
            }
            MapData map = JsonUtility.FromJson<MapData>(json);
            var match = new Match { type = type, table = new ProtoInitTable { mapId = mapId, mode = mode } };
            match.rooms.AddRange(rooms);
            for (int s = 0; s < sides.Count; s++)
                foreach (PlayerData p in sides[s])
                {
                    PlayerPosDef at = map.player_pos[match.players.Count % map.player_pos.Length];
                    var unit = new ProtoUnitAdd { id = p.id, type = UnitUI.TYPE_PLAYER, add = true, pos = At(map, at.x, at.y), playerInfo = Info(p, s + 1) };
                    unit.avatar.AddRange(p.avatar);
                    match.table.aUnitAdd.Add(unit);
                    match.players.Add(p);
                    match.teamOf[p.id] = s + 1;
                    p.match = match;
                }
            for (int i = 0; i < map.monsters.Length; i++)
            {
                var unit = new ProtoUnitAdd { id = 500000 + i, type = UnitUI.TYPE_MONSTER, add = true, pos = At(map, map.monsters[i].posX, map.monsters[i].posY) };
                unit.avatar.Add(map.monsters[i].monsterId);
                match.table.aUnitAdd.Add(unit);
            }
            match.core = new GameState();
            match.core.initServer(match.table, json);
            foreach (ProtoUnitAdd u in match.table.aUnitAdd)
                if (match.core.getUnit(u.id) is global::Player mon && mon.unitType == UnitUI.TYPE_MONSTER) match.monsters[u.id] = mon.maxHp;
            matches.Add(match);
            foreach (Team t in rooms) t.searching = false;
            foreach (PlayerData p in match.players)
                Push(p, Entry(match));
            return match;
        }

        // the way into a match: 48 (host, key, port) and 27 (its init table)
        Action[] Entry(Match m) =>
            new[] { Act(48, new CommonVector { aString = { "127.0.0.1", m.key }, aNumber = { server.SocketPort, 0 } }), Act(27, m.table) };

        // the world position of a map square
        static ProtoPos At(MapData map, int x, int y)
        {
            Pos w = map.getUnit(x, y);
            return new ProtoPos { x = w.x, y = w.y };
        }

        // aPoint [speed tenths, max hp, damage, bombs, bomb length, zombie] from the worn hero and costume (catalogue rules);
        // battle items (aItem): the chosen ones owned (68)
        ProtoPlayerInfo Info(PlayerData p, int team)
        {
            var info = new ProtoPlayerInfo { id = p.id, name = p.name, team = team };
            info.avatar.AddRange(p.avatar);
            int hp = 100, atk = 10, speed = (int)Math.Round(BoomConfig.startSpeed * 10), bombs = 1, length = 1;
            if (db.dataHero.TryGetValue(p.avatar[PlayerAvatar.CHARACTER], out HeroModel h))
            {
                var hero = (HeroModel)h.ShallowCopy();
                hero.level = p.heroes.TryGetValue(h.idItem, out long[] owned) ? (int)owned[1] : 1;
                hp = hero.getTotalHp();
                atk = hero.getTotalAtk();
                speed = (int)Math.Round(hero.speed_min * 10);
                bombs = hero.boom_min;
                length = hero.length_min;
            }
            if (db.dataSetAvatar.TryGetValue(p.avatar[PlayerAvatar.AVATAR], out AvatarModel c) && p.costumes.TryGetValue(c.idItem, out int[] worn))
            {
                var costume = (AvatarModel)c.ShallowCopy();
                costume.level = worn[0];
                hp += costume.getTotalHp();
                atk += costume.getTotalAtk();
            }
            info.aPoint.AddRange(new[] { speed, hp, atk, bombs, length, 0 });
            info.aItem.AddRange(BattleItems(p));
            return info;
        }

        // a map file, read here and not through Resources.Load: the engine stand-in's cache is its main thread's
        static string MapJson(int mapId)
        {
            string dir = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
            dir = Path.Combine(string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources") : dir, "Pack", "Database", "Map");
            string[] found = Directory.Exists(dir) ? Directory.GetFiles(dir, "map_" + mapId + ".*") : new string[0];
            return found.Length > 0 ? File.ReadAllText(found[0]) : null;
        }

        // requests on a battle connection: 28 binds it, then 15 / 38 chat relay and 10001 ping
        void Battle(Conn c, Account account, int service, CommonVector v, List<Action> reply)
        {
            Match m = c.match;
            PlayerData p = c.player;
            if (service == 28)
            {
                p = account != null && players.TryGetValue(account.userId, out PlayerData found) ? found : null;
                m = p?.match;
                if (m == null || v.aString.Count == 0 || v.aString[0] != m.key)
                {
                    reply.Add(Act(508));   // JOIN_BATTLE_FAIL
                    return;
                }
                c.match = m;
                c.player = p;
                m.conns[p.id] = c;
                foreach (var o in m.conns)
                    if (o.Value != c) o.Value.Send(Act(28, Num(p.id)));
                    else reply.Add(Act(28, Num(p.id)));
                foreach (int id in m.conns.Keys) if (id != p.id) reply.Add(Act(28, Num(id)));
                if (!m.started && m.conns.Count == m.players.Count) Begin(m);
                return;
            }
            if (m == null) return;
            switch (service)
            {
                case 15:   // CHAT_ICON N[playerId, icon]: to the others (the sender shows its own)
                    foreach (Conn o in m.conns.Values) if (o != c) o.Send(Act(15, v));
                    break;
                case 38:   // text chat S[msg] -> 15 N[sender] S[msg] to everyone
                    if (v.aString.Count > 0)
                        foreach (Conn o in m.conns.Values) o.Send(Act(15, new CommonVector { aNumber = { p.id }, aString = { v.aString[0] } }));
                    break;
                case 10001:   // GAME_PING
                    reply.Add(Act(10001));
                    break;
            }
        }

        // svc 31: GameInput bytes in a "K3" frame (the core drops those before the start)
        void BattleInput(Conn c, byte[] body)
        {
            if (c.match != null) c.match.core.serverInput(c.player.id, GameInput.fromBytes(body));
        }

        void Begin(Match m)
        {
            m.started = true;
            m.core.serverStart(m.type == RoomModel.TEAM ? TEAM_START_DELAY : START_DELAY);
        }

        void Tick()
        {
            var clock = Stopwatch.StartNew();
            double last = 0;
            while (running)
            {
                Thread.Sleep((int)(TICK * 1000));
                lock (sync)
                {
                    double now = clock.Elapsed.TotalSeconds;
                    float dt = (float)(now - last);
                    last = now;
                    foreach (Team t in new List<Team>(teams.Values))
                        if (t.searching)
                            try { Search(t); }
                            catch (Exception e) { Console.Error.WriteLine("search: " + e); t.searching = false; }
                    foreach (Match m in matches.ToArray())
                    {
                        try { Step(m, dt); }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("battle: " + e);
                            try { End(m); }
                            catch (Exception) { foreach (PlayerData p in m.players) p.match = null; }
                        }
                    }
                }
            }
        }

        void Step(Match m, float dt)
        {
            if (!m.started)
            {
                // those who have not come after the join time-out are left out
                if ((DateTime.UtcNow - m.created).TotalSeconds < BattleModel.TIME_OUT_JOIN_BATTLE) return;
                if (m.conns.Count == 0)
                {
                    matches.Remove(m);
                    foreach (PlayerData p in m.players) p.match = null;
                    return;
                }
                Begin(m);
            }
            m.core.serverUpdate(dt);
            byte[] state = m.core.serverEncode();
            foreach (Conn c in m.conns.Values) c.Frame("K3", state);
            if (m.core.isEndGame() || (m.type == RoomModel.HOATDONG || m.type == RoomModel.BOSS) && Cleared(m, out _)) End(m);
        }

        // a player's battle connection dropped mid-match: 12 N[userId] to the others; a match left with one side
        // (of several) ends forced (14), won by that side
        void Out(Match m, PlayerData p)
        {
            var sides = new HashSet<int>();
            foreach (Conn o in m.conns.Values)
            {
                o.Send(Act(BemConstants.TABLE_LEAVE, Num(p.id)));
                sides.Add(m.teamOf[o.player.id]);
            }
            if (sides.Count == 1 && new HashSet<int>(m.teamOf.Values).Count > 1)
                foreach (int side in sides) End(m, side);
        }

        // 13 ProtoEndgame to each player (14 when forced, won by that team), with its own reward list (full form);
        // the rooms of the match are closed
        void End(Match m, int forcedWin = 0)
        {
            matches.Remove(m);
            // an activity or a boss gate is won only when cleared; else no player's team wins (0)
            int win = forcedWin > 0 ? forcedWin : (m.type == RoomModel.HOATDONG || m.type == RoomModel.BOSS) && !Cleared(m, out _) ? 0 : m.core.getWinTeam();
            var end = new ProtoEndgame { winTeam = win, mode = m.type };
            foreach (PlayerData p in m.players)
            {
                var u = new ProtoUser { id = p.id, name = p.name, lvl = p.level };
                u.avatar.AddRange(p.avatar);
                u.infor.Add(m.teamOf[p.id]);
                end.aUser.Add(u);
            }
            foreach (PlayerData p in m.players)
            {
                p.match = null;
                int team = m.teamOf[p.id];
                var mine = new ProtoEndgame { winTeam = win, mode = m.type };
                mine.aUser.AddRange(end.aUser);
                mine.aReward.AddRange(Reward(m, p, win == -1 ? 0 : win == team ? 1 : -1));
                AfterMatch(m, p, mine);
                if (m.conns.TryGetValue(p.id, out Conn c)) c.Send(Act(forcedWin > 0 ? BemConstants.TABLE_LEAVE1 : BemConstants.TABLE_END_GAME, mine));
            }
            if (m.type == RoomModel.BOSS && Cleared(m, out _)) BossRaid(m);   // Events.cs
            foreach (Team t in m.rooms)
            {
                teams.Remove(t.id);
                foreach (PlayerData p in t.members) if (p.team == t) p.team = null;
            }
        }

        // outcome 1 win, 0 draw, -1 loss; the full-form reward list (RewardModel codes) of what was given
        List<long> Reward(Match m, PlayerData p, int outcome)
        {
            if (m.type == RoomModel.HOATDONG) return ActivityReward(m, p);
            if (m.type == RoomModel.WAR_CLAN) WarResult(p, outcome);   // Clans.cs
            if (m.type == RoomModel.BOSS) return BossReward(m, p);
            bool ranked = m.type == RoomModel.SOLO || m.type == RoomModel.TEAM;
            long gold = ranked ? (outcome > 0 ? 200 : outcome == 0 ? 100 : 50) : 0;
            long exp = outcome > 0 ? 50 : outcome == 0 ? 30 : 20;
            var list = new List<long>();
            p.gold += gold;
            list.AddRange(new[] { RewardModel.GOLD, p.gold, gold });
            p.AddExp(exp);
            list.AddRange(new[] { RewardModel.EXP, p.level, p.exp, exp });
            if (ranked)
            {
                long trophy = outcome > 0 ? 20 : outcome < 0 ? -Math.Min(10, p.trophy) : 0;
                p.trophy += trophy;
                if (outcome > 0) { p.wins++; p.streak++; }
                else if (outcome < 0) { p.losses++; p.streak = 0; }
                list.AddRange(new[] { RewardModel.TROPHY, p.trophy, trophy });
                int rank = p.rank;
                p.UpdateRank(db);
                if (p.rank != rank) list.AddRange(new long[] { RewardModel.UPDATE_RANK_ID, p.rank });
            }
            return list;
        }
    }
}
