// Part of the plain stand-in for the game's servers, not the real server: missions, events, gift codes, sign-in, lucky spin, chests, slot machine, mail, rankings and the world-boss rank rewards.
using System;
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // The stand-in's own rules (the code fixes none): three missions and two events (three goals each: level / trophies
    // reached), each reward taken once; a gift code once per account; one sign-in a day (gold by the day of a 7-day round);
    // three free spins a day (a star each, stars traded for gems); chests for gold or gems; a slot machine paying double for
    // a pair and five times the bet plus the jackpot for three of a kind (told to everyone online); a welcome mail; and
    // the rankings computed from the players in memory.
    public partial class SocketServer
    {
        public const int SPINS = 3, LUCKY_CHEST_GOLD = 1000, LUCKY_CHEST_GEM = 10, JACKPOT = 5000, SLOT_SYMBOLS = 6, TOP = 50;
        static readonly int[] EVENT_IDS = { (int)EventEnum.LevelUp, (int)EventEnum.Glory };
        static readonly string[] EVENT_NAMES = { "Level up", "Glory" };
        static readonly long[][] EVENT_GOALS = { new long[] { 2, 5, 10 }, new long[] { 10, 100, 500 } };
        static readonly long[][] EVENT_REWARDS = { new long[] { RewardModel.GOLD, 500 }, new long[] { RewardModel.GOLD, 1000 }, new long[] { RewardModel.GEM, 10 } };
        static readonly Dictionary<string, long[]> GIFT_CODES = new Dictionary<string, long[]>
        {
            ["WELCOME"] = new long[] { RewardModel.GOLD, 1000, RewardModel.GEM, 5 },
            ["BOOST"] = new long[] { RewardModel.EXP, 500 },
        };
        static readonly long[][] SPIN_PRIZES = { new long[] { RewardModel.GOLD, 200 }, new long[] { RewardModel.GOLD, 500 },
            new long[] { RewardModel.GOLD, 1000 }, new long[] { RewardModel.GEM, 1 }, new long[] { RewardModel.GEM, 3 }, new long[] { RewardModel.EXP, 50 } };
        static readonly string[] MISSIONS = { "Sign in today", "Reach level 3", "Win 3 battles" };
        static readonly long[][] MISSION_REWARDS = { new long[] { RewardModel.GOLD, 300 }, new long[] { RewardModel.GEM, 5 }, new long[] { RewardModel.GOLD, 1000 } };
        static readonly long[][] STAR_PRIZES = { null, new long[] { 3, RewardModel.GEM, 5 }, new long[] { 6, RewardModel.GEM, 12 } };   // id -> [stars, reward]
        static readonly long[][] BOSS_RANK_REWARDS = { new long[] { RewardModel.GEM, 50, RewardModel.GOLD, 10000 },
            new long[] { RewardModel.GEM, 30, RewardModel.GOLD, 5000 }, new long[] { RewardModel.GEM, 20, RewardModel.GOLD, 3000 }, new long[] { RewardModel.GOLD, 1000 } };

        // boss raids cleared, by week (days since 1970 / 7) * 1000 + gate (RankBoss's map filter: 3, 6, 15, 24, 33, 42 are
        // gates), fastest first
        public readonly Dictionary<long, List<ProtoTopBossDetail>> bossTops = new Dictionary<long, List<ProtoTopBossDetail>>();
        readonly Random random = new Random();
        readonly List<KeyValuePair<string, long>> slotTop = new List<KeyValuePair<string, long>>();   // slot machine wins, biggest first
        long jackpot = JACKPOT;

        bool Events(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            int today = (int)(PlayerData.Now() / 86400);
            if (p.spinDay != today)
            {
                p.spinDay = today;
                p.spins = SPINS;
            }
            long n0 = v.aNumber.Count > 0 ? v.aNumber[0] : 0;
            switch (service)
            {
                case 100:  // MISSION_INFO: per mission N[id, progress, goal, status] S[title]
                    var missions = new ListCommonVector();
                    for (int m = 0; m < MISSIONS.Length; m++)
                    {
                        long[] at = MissionProgress(p, m, today);
                        int status = p.missionsTaken.Contains(m + 1) ? PopupMission.STT_TAKEN : at[0] >= at[1] ? PopupMission.STT_DONE : 0;
                        missions.aVector.Add(new CommonVector { aNumber = { m + 1, Math.Min(at[0], at[1]), at[1], status }, aString = { MISSIONS[m] } });
                    }
                    reply.Add(Act(100, missions));
                    return true;
                case 102:  // RECEIVE_MISSION N[id]: a done mission's reward, once -> N[rewards...]
                    var mission = Num();
                    long[] done = n0 >= 1 && n0 <= MISSIONS.Length ? MissionProgress(p, (int)n0 - 1, today) : null;
                    if (done != null && done[0] >= done[1] && !p.missionsTaken.Contains((int)n0))
                    {
                        p.missionsTaken.Add((int)n0);
                        mission.aNumber.AddRange(Give(p, MISSION_REWARDS[n0 - 1]));
                    }
                    reply.Add(Act(102, mission));
                    return true;
                case 103:  // EVENT_STATUS: per event N[id, value, notify, image] S[name, description, time]
                    var events = new CommonVector();
                    for (int e = 0; e < EVENT_IDS.Length; e++)
                    {
                        events.aNumber.AddRange(new long[] { EVENT_IDS[e], EventValue(p, e), EventGoal(p, e) >= 0 ? 1 : 0, EVENT_IDS[e] });
                        events.aString.AddRange(new[] { EVENT_NAMES[e], "Reach " + string.Join(", ", EVENT_GOALS[e]) + (e == 0 ? " levels." : " trophies."), "" });
                    }
                    reply.Add(Act(103, events));
                    return true;
                case 109:  // EVENT_STATUS_DETAIL N[eventId]: N[eventId, per goal: status, rewards (preview)..., -2] S[goal titles]
                    var detail = Num(n0);
                    int ev = Array.IndexOf(EVENT_IDS, (int)n0);
                    for (int g = 0; ev >= 0 && g < EVENT_GOALS[ev].Length; g++)
                    {
                        detail.aNumber.Add(p.eventsTaken.Contains(EventKey(ev, g)) ? MEventModel.STT_RECEIVED
                            : EventValue(p, ev) >= EVENT_GOALS[ev][g] ? MEventModel.STT_CAN_RECEIVE : MEventModel.STT_NO_REVEIVE);
                        detail.aNumber.AddRange(EVENT_REWARDS[g]);
                        detail.aNumber.Add(-2);
                        detail.aString.Add((ev == 0 ? "Level " : "Trophies ") + EVENT_GOALS[ev][g]);
                    }
                    reply.Add(Act(109, detail));
                    return true;
                case 105:  // RECIEVE_EVENT N[eventId]: the first goal reached and not taken -> N[eventId, rewards...]
                    var taken = Num(n0);
                    ev = Array.IndexOf(EVENT_IDS, (int)n0);
                    int goal = ev >= 0 ? EventGoal(p, ev) : -1;
                    if (goal >= 0)
                    {
                        p.eventsTaken.Add(EventKey(ev, goal));
                        taken.aNumber.AddRange(Give(p, EVENT_REWARDS[goal]));
                    }
                    reply.Add(Act(105, taken));
                    return true;
                case 124:  // GIFT_CODE S[code]: N[rewards...] S[message]
                    string code = v.aString.Count > 0 ? v.aString[0].Trim().ToUpperInvariant() : "";
                    var gift = new CommonVector();
                    if (!GIFT_CODES.TryGetValue(code, out long[] codeReward)) gift.aString.Add("This gift code does not exist.");
                    else if (p.codesUsed.Contains(code)) gift.aString.Add("You have already used this gift code.");
                    else
                    {
                        p.codesUsed.Add(code);
                        gift.aNumber.AddRange(Give(p, codeReward));
                        gift.aString.Add("Gift code accepted.");
                    }
                    reply.Add(Act(124, gift));
                    return true;
                case 117:  // SIGNIN_STATUS: N[days signed in, taken today]
                    reply.Add(Act(117, Num(p.signDays, p.signDay == today ? 1 : 0)));
                    return true;
                case 118:  // SIGNIN_GET: today's gold (more each day of the round) -> N[rewards...]; nothing the second time
                    var signed = Num();
                    if (p.signDay != today)
                    {
                        p.signDay = today;
                        p.signDays = p.signDays % 7 + 1;
                        signed.aNumber.AddRange(Give(p, new long[] { RewardModel.GOLD, 200 * p.signDays }));
                    }
                    reply.Add(Act(118, signed));
                    return true;
                case 110:  // SPIN_STATUS: N[spins left, stars]
                    reply.Add(Act(110, Num(p.spins, p.stars)));
                    return true;
                case 111:  // SPIN: a prize and a star -> N[rewards...]
                    var spun = Num();
                    if (p.spins <= 0) reply.Add(Act(BemConstants.SLIDE_MSG, Text("No spins left today.")));
                    else
                    {
                        p.spins--;
                        p.stars++;
                        spun.aNumber.AddRange(Give(p, SPIN_PRIZES[random.Next(SPIN_PRIZES.Length)]));
                    }
                    reply.Add(Act(111, spun));
                    return true;
                case 112:  // EXCHANGE_STAR N[id]: stars for gems -> N[rewards...]
                    var traded = Num();
                    long[] prize = n0 > 0 && n0 < STAR_PRIZES.Length ? STAR_PRIZES[n0] : null;
                    if (prize == null || p.stars < prize[0]) reply.Add(Act(BemConstants.SLIDE_MSG, Text("Not enough stars.")));
                    else
                    {
                        p.stars -= (int)prize[0];
                        traded.aNumber.AddRange(Give(p, new[] { prize[1], prize[2] }));
                    }
                    reply.Add(Act(112, traded));
                    return true;
                case 113:  // CHEST_STATUS: N[gold chest price, gem chest price]
                    reply.Add(Act(113, Num(LUCKY_CHEST_GOLD, LUCKY_CHEST_GEM)));
                    return true;
                case 114:  // OPEN_CHEST N[type 1 gold / 2 gem, number]: the price (shown as a balance) and the chest -> N[rewards...]
                    var chest = Num();
                    long price = n0 == 1 ? LUCKY_CHEST_GOLD : n0 == 2 ? LUCKY_CHEST_GEM : 0;
                    if (price == 0 || (n0 == 1 ? p.gold : p.gem) < price)
                        reply.Add(Act(BemConstants.SLIDE_MSG, Text(n0 == 1 ? "Not enough gold." : "Not enough gems.")));
                    else
                    {
                        if (n0 == 1) p.gold -= price; else p.gem -= price;
                        chest.aNumber.AddRange(n0 == 1 ? new[] { RewardModel.GOLD, p.gold, -price } : new[] { RewardModel.GEM, p.gem, -price });
                        chest.aNumber.AddRange(Give(p, new long[] { RewardModel.MATERIAL, 1 + random.Next(5), n0 == 1 ? 2 : 5, RewardModel.EXP, 20 }));
                    }
                    reply.Add(Act(114, chest));
                    return true;
                case 231:  // SLOT_STATUS: N[jackpot]
                    reply.Add(Act(231, Num(jackpot)));
                    return true;
                case 232:  // SLOT_PLAY N[bet]: N[three symbols, gold (total, won)]; a tenth of each bet feeds the jackpot
                    if (n0 <= 0 || n0 > p.gold)
                    {
                        reply.Add(Act(BemConstants.SLIDE_MSG, Text("Not enough gold.")));
                        return true;
                    }
                    long[] s = { 1 + random.Next(SLOT_SYMBOLS), 1 + random.Next(SLOT_SYMBOLS), 1 + random.Next(SLOT_SYMBOLS) };
                    p.gold -= n0;
                    jackpot += n0 / 10;
                    long won = s[0] == s[1] && s[1] == s[2] ? 5 * n0 + jackpot : s[0] == s[1] || s[1] == s[2] || s[0] == s[2] ? 2 * n0 : 0;
                    if (won > 5 * n0)
                    {
                        jackpot = JACKPOT;
                        foreach (PlayerData o in players.Values)
                            if (o != p) Push(o, Act(BemConstants.SLIDE_MSG, new CommonVector { aString = { p.name + " hit the jackpot: " + won + " gold!" }, aNumber = { 1 } }));
                    }
                    if (won > 0)
                    {
                        p.gold += won;
                        slotTop.Add(new KeyValuePair<string, long>(p.name, won));
                        slotTop.Sort((a, b) => b.Value.CompareTo(a.Value));
                        if (slotTop.Count > 10) slotTop.RemoveAt(10);
                    }
                    reply.Add(Act(232, Num(s[0], s[1], s[2], RewardModel.GOLD, p.gold, won)));
                    return true;
                case 233:  // SLOT_TOP: S[one line per win]
                    var top = new CommonVector();
                    foreach (var w in slotTop) top.aString.Add(w.Key + " " + w.Value);
                    reply.Add(Act(233, top));
                    return true;
                case 80:   // LIST_INBOX: per mail N[id, read, attached rewards (preview)...] S[title, content]
                    var inbox = new ListCommonVector();
                    foreach (CommonVector mail in p.mails) inbox.aVector.Add(mail);
                    reply.Add(Act(80, inbox));
                    return true;
                case 89:   // READ_MSG N[id]
                    CommonVector read = p.mails.Find(m => m.aNumber[0] == n0);
                    if (read != null) read.aNumber[1] = 1;
                    reply.Add(Act(89));
                    return true;
                case 90:   // RECEIVED_MSG_BONUS N[id]: the attached rewards, once -> N[rewards...]
                    CommonVector withBonus = p.mails.Find(m => m.aNumber[0] == n0);
                    var bonus = Num();
                    if (withBonus != null && withBonus.aNumber.Count > 2)
                    {
                        bonus.aNumber.AddRange(Give(p, withBonus.aNumber.GetRange(2, withBonus.aNumber.Count - 2).ToArray()));
                        withBonus.aNumber.RemoveRange(2, withBonus.aNumber.Count - 2);
                    }
                    reply.Add(Act(90, bonus));
                    return true;
                case 129:  // RANK_TOP_STATUS: rows N[id, type, column ids...] S[name, column names...]
                    var rows = new ListCommonVector();
                    rows.aVector.Add(new CommonVector { aNumber = { 0, RankTopScript.TYPE_USER, RankTopScript.USER_TROPHY, RankTopScript.USER_LEVEL }, aString = { "Players", "Trophies", "Level" } });
                    rows.aVector.Add(new CommonVector { aNumber = { 1, RankTopScript.TYPE_CLAN, RankTopScript.CLAN_LEVEL, RankTopScript.CLAN_TROPHY }, aString = { "Clans", "Level", "Trophies" } });
                    reply.Add(Act(129, rows));
                    return true;
                case 146:  // RANK_TOP_MONITOR N[row, column]: players by trophies or level (reset each Monday), or clans (row 1) by level or trophies
                    if (n0 != 0)
                    {
                        reply.Add(Act(146, ClanTop(p, v.aNumber.Count > 1 && v.aNumber[1] == RankTopScript.CLAN_TROPHY)));
                        return true;
                    }
                    bool byLevel = v.aNumber.Count > 1 && v.aNumber[1] == RankTopScript.USER_LEVEL;
                    var ranked = new List<PlayerData>(players.Values).FindAll(o => o.avatar[PlayerAvatar.CHARACTER] != 0);
                    ranked.Sort((a, b) => byLevel ? b.level != a.level ? b.level.CompareTo(a.level) : b.exp.CompareTo(a.exp) : b.trophy.CompareTo(a.trophy));
                    var topPlayers = new ProtoTopPlayer { nextReset = 7 * 86400 - (PlayerData.Now() + 3 * 86400) % (7 * 86400) };
                    for (int i = 0; i < ranked.Count && i < TOP; i++) topPlayers.aUser.Add(ranked[i].ToUser(false));
                    topPlayers.myRank.AddRange(new[] { ranked.IndexOf(p) < TOP ? ranked.IndexOf(p) + 1 : 0, byLevel ? p.level : (int)p.trophy });
                    reply.Add(Act(146, topPlayers));
                    return true;
                case 41:   // TOP_BOSS N[week (0 this, 1 last), map]: that week's raids on that gate; RankBoss heads its list with the
                           // last two (1st last, 2nd before it), so the fastest two go to the end
                    var raidTop = new ProtoTopListBossDetail();
                    if (bossTops.TryGetValue((Week() - n0) * 1000 + (v.aNumber.Count > 1 ? v.aNumber[1] : 0), out List<ProtoTopBossDetail> raids))
                    {
                        raidTop.aTop.AddRange(raids.Count < 3 ? raids : raids.GetRange(2, raids.Count - 2));
                        if (raids.Count >= 3) raidTop.aTop.AddRange(new[] { raids[1], raids[0] });
                    }
                    reply.Add(Act(41, raidTop));
                    return true;
                case 216:  // GIFT_BOSS: the world-boss rewards of rank 1, 2, 3 and 4-10 (preview form)
                    var gifts = new ListCommonVector();
                    foreach (long[] r in BOSS_RANK_REWARDS) gifts.aVector.Add(Num(r));
                    reply.Add(Act(216, gifts));
                    return true;
            }
            return false;
        }

        static long Week() => PlayerData.Now() / 86400 / 7;

        // a cleared boss raid goes into its week's ranking of that gate: the host (the room's), the time taken in ms, the team
        void BossRaid(Match m)
        {
            long key = Week() * 1000 + m.gate;
            if (!bossTops.TryGetValue(key, out List<ProtoTopBossDetail> raids)) bossTops[key] = raids = new List<ProtoTopBossDetail>();
            var raid = new ProtoTopBossDetail { hostName = m.rooms.Count > 0 ? m.rooms[0].host.name : m.players[0].name, time = (int)(DateTime.UtcNow - m.created).TotalMilliseconds };
            foreach (PlayerData p in m.players)
            {
                var u = new ProtoUser { id = p.id, name = p.name, lvl = p.level };
                u.avatar.AddRange(p.avatar);
                raid.aUser.Add(u);
            }
            int at = raids.FindIndex(r => r.time > raid.time);
            raids.Insert(at < 0 ? raids.Count : at, raid);
            if (raids.Count > TOP) raids.RemoveAt(TOP);
            for (int i = 0; i < raids.Count; i++) raids[i].id = i;
        }

        static long[] MissionProgress(PlayerData p, int m, int today) =>
            m == 0 ? new long[] { p.signDay == today ? 1 : 0, 1 } : m == 1 ? new long[] { p.level, 3 } : new long[] { p.wins, 3 };

        static long EventValue(PlayerData p, int e) => e == 0 ? p.level : p.trophy;

        static int EventKey(int e, int goal) => EVENT_IDS[e] * 100 + goal;

        // the first goal reached and not yet taken (-1 none)
        static int EventGoal(PlayerData p, int e)
        {
            for (int g = 0; g < EVENT_GOALS[e].Length; g++)
                if (EventValue(p, e) >= EVENT_GOALS[e][g] && !p.eventsTaken.Contains(EventKey(e, g))) return g;
            return -1;
        }

        // hands out rewards given as [type, amount] (material: [type, id, amount]) and returns them in the full form
        // (type, total, amount; exp: type, level, exp, amount; material: type, id, total, amount)
        static List<long> Give(PlayerData p, long[] rewards)
        {
            var list = new List<long>();
            for (int i = 0; i < rewards.Length; i += 2)
            {
                long type = rewards[i], n = rewards[i + 1];
                if (type == RewardModel.GOLD) list.AddRange(new[] { type, p.gold += n, n });
                else if (type == RewardModel.GEM) list.AddRange(new[] { type, p.gem += n, n });
                else if (type == RewardModel.EXP)
                {
                    p.AddExp(n);
                    list.AddRange(new[] { type, p.level, p.exp, n });
                }
                else if (type == RewardModel.MATERIAL)
                {
                    int id = (int)n;
                    n = rewards[++i + 1];
                    Add(p.materials, id, n, RewardModel.MATERIAL, list);
                }
            }
            return list;
        }
    }
}
