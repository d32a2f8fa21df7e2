// Part of the plain stand-in for the game's servers, not the real server: rooms (teams), invitations and the match search.
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // A room of RoomModel type (SOLO is a room of one). searching = in the match search.
    public class Team
    {
        public int id, type, mapId;
        public PlayerData host;
        public readonly List<PlayerData> members = new List<PlayerData>();
        public bool searching;
    }

    public partial class SocketServer
    {
        public const int SPAWNS = 4;   // a map has four spawn squares: a TRAIN room fills them, a TEAM room half (two rooms play)
        readonly Dictionary<int, Team> teams = new Dictionary<int, Team>();
        int teamId;

        // Matching rule: SOLO and TEAM rooms are matched two by two, in the order they started searching (no computer
        // opponent: the code has none for these modes); a TRAIN room plays at once among its own members; boss battles: Boss.cs.
        bool Rooms(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            Team t = p.team;
            switch (service)
            {
                case 20:   // TEAM_CREATE N[type] -> 34 (GameSelectScene goes on by the type)
                    LeaveTeam(p);
                    t = p.team = new Team { id = ++teamId, type = (int)v.aNumber[0], host = p };
                    t.members.Add(p);
                    teams[t.id] = t;
                    reply.Add(Act(34, TeamStatus(t)));
                    return true;
                case 34:   // TEAM_STATUS
                    reply.Add(Act(34, t != null ? TeamStatus(t) : new ProtoTeamStatus()));
                    return true;
                case 21:   // TEAM_JOIN N[teamId]: an invitation accepted -> 21 ProtoTeamStatus (Game opens the room), 37 to the others
                    if (teams.TryGetValue((int)v.aNumber[0], out Team join) && join != t && !join.searching
                        && join.members.Count < (join.type == RoomModel.TEAM ? SPAWNS / 2 : SPAWNS)
                        && (join.type == RoomModel.TEAM || join.type == RoomModel.TRAIN || join.type == RoomModel.BOSS))
                    {
                        LeaveTeam(p);
                        foreach (PlayerData m in join.members) Push(m, Act(37, p.ToUser(false)));
                        join.members.Add(p);
                        p.team = join;
                        reply.Add(Act(21, TeamStatus(join)));
                    }
                    else reply.AddRange(new[] { Act(BemConstants.SLIDE_MSG, Text("The room is full, searching or gone.")), Act(21) });
                    return true;
                case 22:   // TEAM_LEAVE
                    LeaveTeam(p);
                    reply.Add(Act(22, Num(p.id, t != null ? t.host.id : 0)));
                    return true;
                case 32:   // KICK_MEMBER N[userId] (host): 32 to everyone in the room, the kicked one included
                    PlayerData kicked = t != null && t.host == p ? t.members.Find(m => m.id == v.aNumber[0] && m != p) : null;
                    if (kicked != null)
                    {
                        ToRoom(t, p, reply, Act(32, Num(kicked.id)));
                        t.members.Remove(kicked);
                        kicked.team = null;
                    }
                    else reply.Add(Act(32, Num(0)));
                    return true;
                case 42:   // TEAM_READY -> N[1] S[username] to the room
                    if (t != null) ToRoom(t, p, reply, Act(42, new CommonVector { aNumber = { 1 }, aString = { p.account.username } }));
                    else reply.Add(Act(42, Num(0)));
                    return true;
                case 38:   // CHAT_TEXT S[msg] (room chat; the sender shows its own line)
                    if (t != null && v.aString.Count > 0)
                        foreach (PlayerData m in t.members)
                            if (m != p) Push(m, Act(38, new CommonVector { aNumber = { p.id, p.avatar[PlayerAvatar.USER_AVATAR] }, aString = { p.name, v.aString[0] } }));
                    return true;
                case 23:   // FRIEND_INVITE N[userId] S[name] -> 24 to the invitee
                    if (t != null && players.TryGetValue((int)v.aNumber[0], out PlayerData to) && to.lobby != null && to.match == null)
                        Push(to, Act(24, new ProtoInviteBattle { userId = p.id, name = p.name, teamId = t.id }));
                    reply.Add(Act(23));
                    return true;
                case 87:   // CANCLE_JOIN_TEAM N[teamId]: invitation declined
                    reply.Add(Act(87));
                    return true;
                case 35:   // CHOSSE_MAP_STATUS N[mapId] (host)
                    if (t != null && t.host == p && db.lstMap.Exists(m => m.id == v.aNumber[0])) t.mapId = (int)v.aNumber[0];
                    reply.Add(Act(35));
                    return true;
                case 68:   // CHOOSE_BATTLE_ITEM N[ids]: the chosen items the player owns, 0 for the others
                    p.battleItems.Clear();
                    CommonVector chosen = Num();
                    foreach (long id in v.aNumber)
                    {
                        bool owned = p.items.TryGetValue((int)id, out long n) && n > 0 && !p.battleItems.Contains((int)id);
                        if (owned) p.battleItems.Add((int)id);
                        chosen.aNumber.Add(owned ? id : 0);
                    }
                    reply.Add(Act(68, chosen));
                    return true;
                case 25:   // MATCH_SEARCH (host; SOLO right after 20) -> 25 to the room (searching panel); the map is the room's (35)
                    string why = t == null ? "You are not in a room."
                        : t.host != p ? "Only the host of the room can start."
                        : p.match != null ? "You are already in a battle."
                        : t.type != RoomModel.SOLO && t.type != RoomModel.TEAM && t.type != RoomModel.TRAIN ? "This mode is not open on this server." : null;
                    if (why != null) reply.Add(Act(BemConstants.SLIDE_MSG, Text(why)));
                    else
                    {
                        t.searching = true;   // matched by the tick (Search), after this reply
                        ToRoom(t, p, reply, Act(25));
                    }
                    return true;
                case 36:   // CANCLE_GAME -> 36 to the room
                    if (t != null && t.searching)
                    {
                        t.searching = false;
                        ToRoom(t, p, reply, Act(36));
                    }
                    else reply.Add(Act(36));
                    return true;
            }
            return false;
        }

        ProtoTeamStatus TeamStatus(Team t)
        {
            var s = new ProtoTeamStatus { type = t.type, hostId = t.host.id };
            foreach (PlayerData m in t.members) s.aUser.Add(m.ToUser(false));
            return s;
        }

        // an action for the whole room: the sender's copy goes in its reply
        void ToRoom(Team t, PlayerData p, List<Action> reply, Action a)
        {
            foreach (PlayerData m in t.members)
                if (m == p) reply.Add(a); else Push(m, a);
        }

        // out of the room: the others get 22 N[userId, new host] and the room's status (34: who hosts, the Start/Ready
        // label); an empty room is gone
        void LeaveTeam(PlayerData p)
        {
            Team t = p.team;
            if (t == null) return;
            p.team = null;
            t.members.Remove(p);
            if (t.members.Count == 0)
            {
                teams.Remove(t.id);
                return;
            }
            if (t.host == p) t.host = t.members[0];
            foreach (PlayerData m in t.members)
            {
                Push(m, Act(22, Num(p.id, t.host.id)), Act(34, TeamStatus(t)));
                if (t.searching) Push(m, Act(36));
            }
            t.searching = false;
        }

        void Search(Team t)
        {
            if (t.type == RoomModel.TRAIN)
            {
                var sides = new List<List<PlayerData>>();
                foreach (PlayerData m in t.members) sides.Add(new List<PlayerData> { m });
                StartMatch(t.type, t.mapId, 0, sides, t);
                return;
            }
            foreach (Team other in teams.Values)
                if (other != t && other.searching && other.type == t.type)
                {
                    StartMatch(t.type, other.mapId > 0 ? other.mapId : t.mapId, t.type == RoomModel.TEAM ? 1 : 0,
                        new List<List<PlayerData>> { new List<PlayerData>(other.members), new List<PlayerData>(t.members) }, other, t);
                    return;
                }
        }
    }
}
