// Part of the plain stand-in for the game's servers, not the real server: the arena, a knock-out of sixteen.
using System;
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // The stand-in's own rules (the code fixes none): one knock-out at a time, its places as PopupHistoryArena shows
    // them: 0..15 the first round, then 16..23, 24..27, 28..29 and 30 the champion; place i plays place i ^ 1 and its
    // winner takes place ARENA_SIZE + i / 2. Joining (236) takes the next free first-round place; a search (237) plays a
    // SOLO battle as soon as the opponent of the player's pairing searches too. Once there is a champion, the next
    // join starts a new knock-out.
    public partial class SocketServer
    {
        public const int ARENA_SIZE = 16;
        readonly PlayerData[] arena = new PlayerData[2 * ARENA_SIZE - 1];
        readonly List<PlayerData> arenaSearch = new List<PlayerData>();
        readonly Dictionary<Match, int> arenaMatches = new Dictionary<Match, int>();   // match -> the place of its winner

        bool Arena(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            int place = Array.LastIndexOf(arena, p);
            switch (service)
            {
                case 236:  // ARENA_JOIN -> N[place + 1] (0: the first round is full)
                    if (arena[arena.Length - 1] != null) Array.Clear(arena, 0, arena.Length);
                    place = Array.IndexOf(arena, p);
                    if (place < 0)
                    {
                        place = Array.IndexOf(arena, null, 0, ARENA_SIZE);
                        if (place >= 0) arena[place] = p;
                    }
                    reply.Add(Act(236, Num(place + 1)));
                    return true;
                case 237:  // ARENA_SEARCH_BATTLE -> 237 (the search panel), then the battle once the opponent searches
                    string why = place < 0 ? "Join the arena first."
                        : place == arena.Length - 1 ? "You are the champion."
                        : arena[ArenaUp(place)] != null ? "You are out of this knock-out."
                        : p.match != null || p.team != null && p.team.searching ? "You are already in a battle." : null;
                    if (why != null)
                    {
                        reply.Add(Act(BemConstants.SLIDE_MSG, Text(why)));
                        return true;
                    }
                    reply.Add(Act(237));
                    PlayerData other = arena[place ^ 1];
                    if (other == null || !arenaSearch.Remove(other))
                    {
                        if (!arenaSearch.Contains(p)) arenaSearch.Add(p);
                        return true;
                    }
                    arenaSearch.Remove(p);
                    LeaveTeam(p);
                    LeaveTeam(other);
                    Match m = StartMatch(RoomModel.SOLO, 0, 0, new List<List<PlayerData>> { new List<PlayerData> { other }, new List<PlayerData> { p } });
                    arenaMatches[m] = ArenaUp(place);
                    return true;
                case 201:  // ARENA_SEARCH_CANCLE
                case 245:  // ARENA_OUT (the place is kept)
                    arenaSearch.Remove(p);
                    reply.Add(Act(service));
                    return true;
                case 239:  // ARENA_LIST_USER_KONOCK_OUT: the places (the champion's only when there is one); gem 1 = not beaten
                    var list = new ProtoListUser();
                    for (int i = 0; i < arena.Length && (i < arena.Length - 1 || arena[i] != null); i++)
                    {
                        ProtoUser u = arena[i] != null ? arena[i].ToUser(false) : new ProtoUser { name = "" };
                        if (arena[i] == null) for (int a = 0; a < PlayerAvatar.SIZE; a++) u.avatar.Add(-1);
                        u.gem = i < arena.Length - 1 && arena[i] != null && arena[ArenaUp(i)] != null && arena[ArenaUp(i)] != arena[i] ? 0 : 1;
                        list.aUser.Add(u);
                    }
                    reply.Add(Act(239, list));
                    return true;
            }
            return false;
        }

        static int ArenaUp(int place) => ARENA_SIZE + place / 2;

        // at the end of an arena battle its winner moves up (a draw moves nobody)
        void ArenaEnd(Match m, PlayerData p, ProtoEndgame mine)
        {
            if (!arenaMatches.TryGetValue(m, out int up)) return;
            if (m.teamOf[p.id] == mine.winTeam) arena[up] = p;
            if (p == m.players[m.players.Count - 1]) arenaMatches.Remove(m);
        }
    }
}
