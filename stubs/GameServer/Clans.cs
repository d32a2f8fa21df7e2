// Part of the plain stand-in for the game's servers, not the real server: clans (create, find, join, members, check-in, ranks, settings, invitations, war rewards) and the clan war (map, gates, rankings, room chat, search).
using System;
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // A clan. Join rule typeJoin: 0 anyone may join, 1 by request (a co-leader or the leader answers it in clan chat).
    public class Clan
    {
        public int id, level = 1, flag, typeJoin, cupJoin;
        public string name, slogan;
        public long exp;
        public List<PlayerData> members = new List<PlayerData>();
        public List<ProtoChat> chat = new List<ProtoChat>();   // clan chat (channel 1), oldest first; msgType 5 = a request to join
        public int vipGiven;                                   // VIP war rewards handed out
        public List<string> vipTo = new List<string>();        // "name|score|camps" of each

        public ProtoClan ToProto(PlayerData viewer)
        {
            var c = new ProtoClan { id = id, name = name, slogan = slogan, level = level, exp = exp, avatar = flag, member = members.Count,
                position = viewer != null && viewer.clan == this ? viewer.clanPos : 0, joinRule = { typeJoin, cupJoin } };
            foreach (PlayerData m in members) c.trophy += m.trophy;
            if (viewer != null && viewer.clan == this) c.myInfo.Add(viewer.MusterWait());
            return c;
        }
    }

    // The stand-in's own rules (the code fixes none): a check-in a day (MUSTER_EXP clan exp, MUSTER_MEDAL medals, dedication);
    // the war runs every day until midnight UTC on WAR_GATES gates per map (room id = mode * 10 + gate), a war battle is
    // one against one (WAR_WIN points for a win, half for a draw); the leader hands out VIP_BONUS rewards of VIP_GEM gems each.
    public partial class SocketServer
    {
        public const int MUSTER_EXP = 100, MUSTER_MEDAL = 10, WAR_GATES = 3, WAR_WIN = 10, VIP_BONUS = 3, VIP_GEM = 50, OWN_BONUS_GOLD = 1000;
        readonly List<Clan> clans = new List<Clan>();
        readonly Dictionary<int, List<ProtoChat>> warChat = new Dictionary<int, List<ProtoChat>>();
        int clanIds = 1000;

        bool Clans(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            Clan c = p.clan;
            long n0 = v.aNumber.Count > 0 ? v.aNumber[0] : 0;
            string s0 = v.aString.Count > 0 ? v.aString[0].Trim() : "";
            string why = null;
            switch (service)
            {
                case 150:   // CLAN_CREATE N[idFlag] S[name, slogan]: GET_WALLET_MONEY (gems left) and CLAN_INFO
                    if (c != null) why = "You are already in a clan.";
                    else if (s0 == "") why = "Enter the clan's name.";
                    else if (ClanNamed(s0) != null) why = "That clan name is taken.";
                    else if (p.gem < BombConstant.COST_GEM_CREATE_CLAN) why = "Not enough gems to found a clan.";
                    else
                    {
                        p.gem -= BombConstant.COST_GEM_CREATE_CLAN;
                        c = new Clan { id = ++clanIds, name = s0, slogan = v.aString.Count > 1 ? v.aString[1] : "", flag = (int)n0 };
                        clans.Add(c);
                        JoinClan(p, c, CLAN_POSITION.LEADER);
                        reply.Add(Act(BemConstants.SYNC_MONEYS, Num(p.gem)));
                        reply.Add(Act(175, c.ToProto(p)));
                    }
                    break;
                case 153:   // CLAN_JOIN N[clanId]: CLAN_INFO, or a request row in the clan's chat
                    Clan to = clans.Find(o => o.id == n0);
                    why = CanJoin(p, to);
                    if (why != null) break;
                    if (to.typeJoin == 1)
                    {
                        if (to.chat.Find(m => m.msgType == 5 && m.userId == p.id) == null)
                            ClanLine(to, p, 5, p.name + " asks to join the clan.");
                        why = "Your request was sent to the clan.";
                        break;
                    }
                    JoinClan(p, to, CLAN_POSITION.MEMBER);
                    reply.Add(Act(175, to.ToProto(p)));
                    break;
                case 180:   // ACCEPT_JOIN_CLAN N[clanId] of an invitation
                    Clan invited = p.clanInvites.Contains((int)n0) ? clans.Find(o => o.id == n0) : null;
                    why = invited == null ? "The invitation is no longer valid." : CanJoin(p, invited);
                    if (why != null) break;
                    p.clanInvites.Clear();
                    JoinClan(p, invited, CLAN_POSITION.MEMBER);
                    reply.Add(Act(175, invited.ToProto(p)));
                    break;
                case 175:   // YOUR_CLAN_STATUS: the clan, or KICK_NOTIFY when the player has none any more
                    reply.Add(c == null ? Act(BemConstants.KICK_NOTIFY) : Act(175, c.ToProto(p)));
                    break;
                case 165:   // CLAN_STATUS N[clanId]
                    Clan seen = clans.Find(o => o.id == n0);
                    if (seen == null) why = "No such clan.";
                    else reply.Add(Act(165, seen.ToProto(p)));
                    break;
                case 166:   // CLAN_MEMBER_LIST N[clanId]
                    reply.Add(Act(166, Members(clans.Find(o => o.id == n0))));
                    break;
                case 173:   // CLAN_SUGGESTION: clans the player could join
                    var suggest = new ProtoListClan();
                    for (int i = clans.Count - 1; i >= 0 && suggest.aClan.Count < 10; i--)   // the newest first
                        if (CanJoin(p, clans[i]) == null) suggest.aClan.Add(clans[i].ToProto(p));
                    reply.Add(Act(173, suggest));
                    break;
                case 167:   // CLAN_SEARCH S[name] or N[id]: one clan
                    Clan found = v.aNumber.Count > 0 ? clans.Find(o => o.id == n0)
                        : clans.Find(o => o.name.Contains(s0, StringComparison.OrdinalIgnoreCase));
                    if (found == null) why = "No clan found.";
                    else reply.Add(Act(167, found.ToProto(p)));
                    break;
                case 168:   // CLAN_TOP N[fillType]: by level, then exp
                    reply.Add(Act(168, ClanTop(p, false)));
                    break;
                case 162:   // CLAN_MUSTER: N[seconds to the next, medal, clan exp, clan level]
                    if (c == null) return Refuse(reply, "You are not in a clan.");
                    if (p.MusterWait() > 0) why = "You have checked in today.";
                    else
                    {
                        p.musterDay = PlayerData.Now() / 86400;
                        p.musters++;
                        p.medal += MUSTER_MEDAL;
                        p.dedication += MUSTER_EXP;
                        c.exp += MUSTER_EXP;
                        while (db.dataClanConfig.TryGetValue(c.level + 1, out ClanConfigModel next) && c.exp >= next.expRequire) c.level++;
                    }
                    reply.Add(Act(162, Num(p.MusterWait(), p.medal, c.exp, c.level)));
                    break;
                case 169:   // CLAN_LEAVE
                    if (c != null) LeaveClan(p);
                    reply.Add(Act(169));
                    break;
                case 154:   // CLAN_KICK N[userId]: the member is told (KICK_NOTIFY)
                    PlayerData kicked = Member(c, n0);
                    if (kicked == null || kicked == p || p.clanPos < CLAN_POSITION.CO_LEADER || kicked.clanPos >= p.clanPos)
                        return Refuse(reply, "You cannot remove this member.");
                    LeaveClan(kicked);
                    Push(kicked, Act(BemConstants.KICK_NOTIFY));
                    reply.Add(Act(154));
                    break;
                case 170:   // CLAN_SET_POSITION N[userId, position]; the leader making a leader steps down to co-leader
                    PlayerData target = Member(c, n0);
                    int pos = v.aNumber.Count > 1 ? (int)v.aNumber[1] : -1;
                    if (target == null || target == p || target.clanPos >= p.clanPos || p.clanPos < CLAN_POSITION.CO_LEADER
                            || pos < CLAN_POSITION.MEMBER || pos > CLAN_POSITION.LEADER || (pos >= p.clanPos && p.clanPos != CLAN_POSITION.LEADER))
                        return Refuse(reply, "You cannot give this rank.");
                    target.clanPos = pos;
                    if (pos == CLAN_POSITION.LEADER) p.clanPos = CLAN_POSITION.CO_LEADER;
                    reply.Add(Act(170));
                    break;
                case 151:   // CLAN_SLOGAN S[slogan] / CLAN_SETTING N[typeJoin, cupJoin, idAvatar] S[slogan]
                case 155:   // CLAN_CHANGE_NAME S[name] (the leader only)
                    if (c == null || p.clanPos < (service == 155 ? CLAN_POSITION.LEADER : CLAN_POSITION.CO_LEADER))
                        return Refuse(reply, "Only the clan's leaders may change it.");
                    if (service == 155)
                    {
                        Clan named = ClanNamed(s0);
                        if (s0 == "" || (named != null && named != c)) return Refuse(reply, "That clan name is taken.");
                        c.name = s0;
                    }
                    else
                    {
                        if (v.aNumber.Count > 2)
                        {
                            c.typeJoin = (int)v.aNumber[0] == 1 ? 1 : 0;
                            c.cupJoin = (int)Math.Max(0, v.aNumber[1]);
                            c.flag = (int)v.aNumber[2];
                        }
                        c.slogan = v.aString.Count > 0 ? v.aString[0] : c.slogan;
                    }
                    reply.Add(Act(service));
                    reply.Add(Act(175, c.ToProto(p)));
                    break;
                case 176:   // ANSWER_REQUEST_JOIN_CLAN N[lastReqTime, userId, type 1 accept]: the request row goes (msgType 6)
                    ProtoChat asked = c == null ? null : c.chat.Find(m => m.msgType == 5 && m.userId == (v.aNumber.Count > 1 ? v.aNumber[1] : 0));
                    if (asked == null || p.clanPos < CLAN_POSITION.CO_LEADER) return Refuse(reply, "There is no such request to answer.");
                    c.chat.Remove(asked);
                    ClanLine(c, p, 6, "[" + asked.msgId + "]");
                    players.TryGetValue((int)asked.userId, out PlayerData asker);
                    if (v.aNumber.Count > 2 && v.aNumber[2] == 1 && asker != null)
                    {
                        why = CanJoin(asker, c);
                        if (why == null)
                        {
                            JoinClan(asker, c, CLAN_POSITION.MEMBER);
                            Push(asker, Act(175, c.ToProto(asker)));
                        }
                    }
                    reply.Add(Act(176));
                    reply.Add(Act(166, Members(c)));
                    reply.Add(Act(159, Newer(c.chat, v.aNumber[0])));
                    break;
                case 159:   // CLAN_CHAT_LIST N[lastReqTime] / 160 CLAN_CHAT N[lastReqTime] S[msg]: newer lines, newest first
                case 160:
                    if (c == null) return Refuse(reply, "You are not in a clan.");
                    if (service == 160 && s0 != "") ClanLine(c, p, 0, s0);
                    reply.Add(Act(service, Newer(c.chat, n0)));
                    break;
                case 178:   // INVITE_JOIN_CLAN N[userId]: INVITE_JOIN_CLAN_NOTIFY N[clanId] S[inviter, clan] to that player
                    players.TryGetValue((int)n0, out PlayerData guest);
                    if (c == null) why = "You are not in a clan.";
                    else if (guest == null || guest.lobby == null) why = "That player is not online.";
                    else if (guest.clan != null) why = guest.name + " is already in a clan.";
                    else
                    {
                        if (!guest.clanInvites.Contains(c.id)) guest.clanInvites.Add(c.id);
                        Push(guest, Act(BemConstants.INVITE_JOIN_CLAN_NOTIFY, new CommonVector { aNumber = { c.id }, aString = { p.name, c.name } }));
                        why = "Invitation sent to " + guest.name + ".";
                        reply.Add(Act(178));
                    }
                    break;
                case 181:   // BONUS_WAR_CLAN: [bonus id, type, left, total, rewards (preview)] S[description, "name|score|camps"...]
                    if (c == null) return Refuse(reply, "You are not in a clan.");
                    reply.Add(Act(181, Bonuses(c)));
                    break;
                case 182:   // SEND_BONUS_WAR_CLAN N[userId, bonusId]: the leader gives a VIP reward (bonus 2) to a member
                    PlayerData lucky = Member(c, n0);
                    if (lucky == null || p.clanPos != CLAN_POSITION.LEADER || v.aNumber.Count < 2 || v.aNumber[1] != 2 || c.vipGiven >= VIP_BONUS)
                        return Refuse(reply, "This reward cannot be given.");
                    c.vipGiven++;
                    lucky.gem += VIP_GEM;
                    c.vipTo.Add(lucky.name + "|" + lucky.warScore + "|" + lucky.warCamps);
                    Push(lucky, Act(BemConstants.SLIDE_MSG, new CommonVector { aString = { p.name + " gave you a clan war reward: " + VIP_GEM + " gems." }, aNumber = { 1 } }));
                    reply.Add(Act(182));
                    break;
                default:
                    return ClanWar(p, service, v, reply);
            }
            if (why != null) reply.Add(Act(BemConstants.SLIDE_MSG, Text(why)));
            return true;
        }

        static bool Refuse(List<Action> reply, string why)
        {
            reply.Add(Act(BemConstants.SLIDE_MSG, Text(why)));
            return true;
        }

        // 168 and the clans row of 146: the first 50 clans by level then exp, or by their members' trophies; the player's clan and place
        ProtoListClan ClanTop(PlayerData p, bool byTrophy)
        {
            var top = new ProtoListClan();
            var sorted = new List<ProtoClan>();
            foreach (Clan o in clans) sorted.Add(o.ToProto(p));
            sorted.Sort((a, b) => byTrophy ? b.trophy.CompareTo(a.trophy) : a.level != b.level ? b.level.CompareTo(a.level) : b.exp.CompareTo(a.exp));
            for (int i = 0; i < sorted.Count; i++)
            {
                if (i < 50) top.aClan.Add(sorted[i]);
                if (p.clan != null && sorted[i].id == p.clan.id) { top.myClanRank = i + 1; top.myClan = sorted[i]; }
            }
            return top;
        }

        Clan ClanNamed(string name) => clans.Find(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase));

        static PlayerData Member(Clan c, long userId) => c == null ? null : c.members.Find(m => m.id == userId);

        string CanJoin(PlayerData p, Clan c)
        {
            if (c == null) return "No such clan.";
            if (p.clan != null) return "You are already in a clan.";
            if (c.members.Count >= db.dataClanConfig[c.level].maxMember) return "The clan is full.";
            if (p.trophy < c.cupJoin) return "The clan asks for " + c.cupJoin + " trophies.";
            return null;
        }

        static void JoinClan(PlayerData p, Clan c, int position)
        {
            p.clan = c;
            p.clanPos = position;
            c.members.Add(p);
        }

        // a leader who leaves hands the clan to the highest member left; the last one to leave ends it
        void LeaveClan(PlayerData p)
        {
            Clan c = p.clan;
            c.members.Remove(p);
            p.clan = null;
            if (c.members.Count == 0) clans.Remove(c);
            else if (p.clanPos == CLAN_POSITION.LEADER)
            {
                PlayerData next = c.members[0];
                foreach (PlayerData m in c.members) if (m.clanPos > next.clanPos) next = m;
                next.clanPos = CLAN_POSITION.LEADER;
            }
            p.clanPos = CLAN_POSITION.MEMBER;
        }

        void ClanLine(Clan c, PlayerData p, int msgType, string message)
        {
            ProtoChat line = Line(p.id, p.name, p.avatar[PlayerAvatar.USER_AVATAR], 1, message);
            line.msgType = msgType;
            Append(c.chat, line);
            if (c.chat.Count > 100) c.chat.RemoveAt(0);
        }

        // the member rows: infor [4] position, [10] dedication, [11] check-ins
        static ProtoListUser Members(Clan c)
        {
            var list = new ProtoListUser();
            if (c != null)
                foreach (PlayerData m in c.members)
                {
                    ProtoUser u = m.ToUser(false);
                    u.infor.AddRange(new long[] { m.dedication, m.musters });
                    list.aUser.Add(u);
                }
            return list;
        }

        // the clan's two war rewards: 1 the occupation reward every member gets, 2 the VIP rewards the leader hands out
        ListCommonVector Bonuses(Clan c)
        {
            var list = new ListCommonVector();
            var own = new CommonVector { aNumber = { 1, PopupGiftWarClan.DUCHAU, 0, c.members.Count, RewardModel.GOLD, OWN_BONUS_GOLD }, aString = { "Occupation reward for every member" } };
            foreach (PlayerData m in c.members) own.aString.Add(m.name + "|" + m.warScore + "|" + m.warCamps);
            list.aVector.Add(own);
            var vip = new CommonVector { aNumber = { 2, PopupGiftWarClan.THIEN_TAI, VIP_BONUS - c.vipGiven, VIP_BONUS, RewardModel.GEM, VIP_GEM }, aString = { "VIP reward, given by the leader" } };
            vip.aString.AddRange(c.vipTo);
            list.aVector.Add(vip);
            return list;
        }

        // the clan war: 219-235
        bool ClanWar(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            long warLeft = 86400 - PlayerData.Now() % 86400;
            int room = v.aNumber.Count > 0 ? (int)v.aNumber[0] : 0;
            switch (service)
            {
                case 219:   // MAP_WAR_STATUS N[mode]: [war time, my room] S[change-gate message], then per gate [room id, stars] S[gate, top clan]
                    int mode = room == MapWarClanSceneController.MAP_NORMAL ? MapWarClanSceneController.MAP_NORMAL : MapWarClanSceneController.MAP_SUPER;
                    var map = new ListCommonVector();
                    map.aVector.Add(new CommonVector { aNumber = { warLeft, p.warRoom }, aString = { "Your score in the gate you leave is lost. Change gate?" } });
                    for (int g = 1; g <= WAR_GATES; g++)
                    {
                        List<Clan> top = WarClans(mode * 10 + g);
                        map.aVector.Add(new CommonVector { aNumber = { mode * 10 + g, mode == MapWarClanSceneController.MAP_SUPER ? 3 : 1 },
                            aString = { "Gate " + mode + "-" + g, top.Count > 0 ? top[0].name : "" } });
                    }
                    reply.Add(Act(219, map));
                    return true;
                case 220:   // ROOM_PREVIEW_CLAN_WAR N[room]: [rewards], [VIP rewards] (preview), with the gate's rankings
                    if (!WarRoom(room)) return Refuse(reply, "No such gate.");
                    var rewards = new ListCommonVector();
                    rewards.aVector.Add(Num(RewardModel.GOLD, OWN_BONUS_GOLD * (room / 10 == MapWarClanSceneController.MAP_SUPER ? 2 : 1)));
                    rewards.aVector.Add(Num(RewardModel.GEM, VIP_GEM));
                    reply.Add(Act(220, rewards));
                    reply.Add(Act(223, WarTopClans(p, room)));
                    reply.Add(Act(224, WarTopPersons(p, room)));
                    return true;
                case 221:   // JOIN_ROOM_WAR_CLAN N[room]: [war time, wait]; a change of gate loses the old score
                    if (!WarRoom(room)) return Refuse(reply, "No such gate.");
                    if (p.clan == null) return Refuse(reply, "Join a clan to take part in the clan war.");
                    if (p.warRoom != room) { p.warScore = 0; p.warStreak = 0; }
                    p.warRoom = room;
                    reply.Add(Act(221, Num(warLeft, 0)));
                    return true;
                case 223:   // TOP_CLAN_WAR_CLAN N[room]
                    reply.Add(Act(223, WarTopClans(p, room)));
                    return true;
                case 224:   // TOP_PERSON_WAR_CLAN N[room]
                    reply.Add(Act(224, WarTopPersons(p, room)));
                    return true;
                case 226:   // CHAT_LIST_WAR_CLAN N[room, lastReqTime] / 227 CHAT_WAR_CLAN N[room, lastReqTime] S[msg]: newer lines, newest first
                case 227:
                    if (!warChat.TryGetValue(room, out List<ProtoChat> lines)) warChat[room] = lines = new List<ProtoChat>();
                    long after = v.aNumber.Count > 1 ? v.aNumber[1] : 0;
                    if (service == 227)
                    {
                        if (p.warRoom != room) return Refuse(reply, "Join the gate to chat in it.");
                        string msg = v.aString.Count > 0 ? v.aString[0].Trim() : "";
                        if (msg != "")
                            lines.Add(new ProtoChat { msgId = ++chatId, channel = 2, userId = p.id, name = p.name, avatar = "" + p.avatar[PlayerAvatar.USER_AVATAR],
                                message = msg, time = Math.Max(PlayerData.Now(), lines.Count > 0 ? lines[lines.Count - 1].time + 1 : 0) });
                        reply.Add(Act(227));
                    }
                    var chat = new ProtoListChat();
                    for (int i = lines.Count - 1; i >= 0 && lines[i].time > after; i--) chat.aChat.Add(lines[i]);
                    reply.Add(Act(226, chat));
                    return true;
                case 228:   // MATCH_BATTLE_WAR_CLAN N[room]: the search starts, or a battle with a searching player of another clan in the gate
                    if (p.clan == null || p.warRoom != room || room == 0) return Refuse(reply, "Join this gate first.");
                    PlayerData rival = null;
                    foreach (PlayerData o in players.Values)
                        if (o.warSearching && o.warRoom == room && o.clan != null && o.clan != p.clan && o.lobby != null && o.match == null) rival = o;
                    if (rival == null)
                    {
                        p.warSearching = true;
                        reply.Add(Act(228));
                        return true;
                    }
                    rival.warSearching = false;
                    StartMatch(RoomModel.WAR_CLAN, 0, 0, new List<List<PlayerData>> { new List<PlayerData> { rival }, new List<PlayerData> { p } });
                    return true;
                case 229:   // DESTROY_MATCH_BATTLE_WAR_CLAN N[room]
                    p.warSearching = false;
                    reply.Add(Act(229));
                    return true;
                case 230:   // STATISTICAL_WAR_CLAN: the clan's members S[name] N[score, camps], best first
                    var stats = new ListCommonVector();
                    var members = p.clan == null ? new List<PlayerData>() : new List<PlayerData>(p.clan.members);
                    members.Sort((a, b) => b.warScore.CompareTo(a.warScore));
                    foreach (PlayerData m in members) stats.aVector.Add(new CommonVector { aNumber = { m.warScore, m.warCamps }, aString = { m.name } });
                    reply.Add(Act(230, stats));
                    return true;
                case 235:   // RANK_WAR_CLAN N[mode]: own [0, score] S[rank or "", name, clan], then the best ten of that map
                    var ranked = new List<PlayerData>();
                    foreach (PlayerData o in players.Values)
                        if (o.clan != null && o.warRoom / 10 == room) ranked.Add(o);
                    ranked.Sort((a, b) => b.warScore.CompareTo(a.warScore));
                    var rank = new ListCommonVector();
                    int mine = ranked.IndexOf(p);
                    rank.aVector.Add(new CommonVector { aNumber = { 0, p.warScore }, aString = { mine < 0 ? "" : "" + (mine + 1), p.name, p.clan == null ? "" : p.clan.name } });
                    for (int i = 0; i < ranked.Count && i < 10; i++)
                        rank.aVector.Add(new CommonVector { aNumber = { 0, ranked[i].warScore }, aString = { "" + (i + 1), ranked[i].name, ranked[i].clan.name } });
                    reply.Add(Act(235, rank));
                    return true;
            }
            return false;
        }

        // a war battle's result: WAR_WIN points and a camp (battle) more, a win streak
        static void WarResult(PlayerData p, int outcome)
        {
            p.warScore += outcome > 0 ? WAR_WIN : outcome == 0 ? WAR_WIN / 2 : 0;
            p.warStreak = outcome > 0 ? p.warStreak + 1 : 0;
            p.warCamps++;
        }

        static bool WarRoom(int room) => (room / 10 == MapWarClanSceneController.MAP_SUPER || room / 10 == MapWarClanSceneController.MAP_NORMAL) && room % 10 >= 1 && room % 10 <= WAR_GATES;

        // the clans that have members in the gate, by the sum of their scores there
        List<Clan> WarClans(int room)
        {
            var list = new List<Clan>();
            foreach (Clan c in clans)
                if (c.members.Exists(m => m.warRoom == room)) list.Add(c);
            list.Sort((a, b) => WarScore(b, room).CompareTo(WarScore(a, room)));
            return list;
        }

        static long WarScore(Clan c, int room)
        {
            long s = 0;
            foreach (PlayerData m in c.members) if (m.warRoom == room) s += m.warScore;
            return s;
        }

        // own clan [score, flag] S[rank, name], then every clan of the gate
        ListCommonVector WarTopClans(PlayerData p, int room)
        {
            var list = new ListCommonVector();
            List<Clan> top = WarClans(room);
            int mine = top.IndexOf(p.clan);
            list.aVector.Add(new CommonVector { aNumber = { p.clan == null ? 0 : WarScore(p.clan, room), p.clan == null ? 0 : p.clan.flag },
                aString = { mine < 0 ? "0" : "" + (mine + 1), p.clan == null ? "" : p.clan.name } });
            for (int i = 0; i < top.Count; i++)
                list.aVector.Add(new CommonVector { aNumber = { WarScore(top[i], room), top[i].flag }, aString = { "" + (i + 1), top[i].name } });
            return list;
        }

        // own [score, avatar, win streak, players online in the gate] S[rank, name], then every player of the gate
        ListCommonVector WarTopPersons(PlayerData p, int room)
        {
            var inRoom = new List<PlayerData>();
            int online = 0;
            foreach (PlayerData o in players.Values)
                if (o.clan != null && o.warRoom == room)
                {
                    inRoom.Add(o);
                    if (o.lobby != null) online++;
                }
            inRoom.Sort((a, b) => b.warScore.CompareTo(a.warScore));
            var list = new ListCommonVector();
            int mine = inRoom.IndexOf(p);
            list.aVector.Add(new CommonVector { aNumber = { p.warScore, p.avatar[PlayerAvatar.USER_AVATAR], p.warStreak, online }, aString = { mine < 0 ? "0" : "" + (mine + 1), p.name } });
            for (int i = 0; i < inRoom.Count; i++)
                list.aVector.Add(new CommonVector { aNumber = { inRoom[i].warScore, inRoom[i].avatar[PlayerAvatar.USER_AVATAR] }, aString = { "" + (i + 1), inRoom[i].name } });
            return list;
        }
    }
}
