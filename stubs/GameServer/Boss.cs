// Part of the plain stand-in for the game's servers, not the real server: boss rooms (map progress, awards, support), battle items and the battle log.
using System;
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // The stand-in's own rules (the code fixes none): per mode (1 normal, 2 super) seven boss maps of ten gates, gate id
    // = map * 10 + n (n 1..10), opened one after the other; a gate is fought by the whole room on a monster map (61..69)
    // and cleared when every monster is down: 3 stars within 90 s, 2 within 180 s, else 1. A map's award can be taken
    // once when its ten gates are cleared (gold) and once more with all thirty stars (gems and battle items).
    // Support (friends invited into a boss room): SUPPORT_TIMES, each followed by a wait of SUPPORT_WAIT seconds;
    // gems skip the wait or buy one more.
    // In super mode a gate is fought BOSS_FIGHTS times a day; the gem exchange of type 7 (70/71 N[7, gate], Shop.cs) gives
    // them back. A gate cleared with 3 stars can be swept (44): numbAtk of its fights (super mode), its clear reward as often.
    public partial class SocketServer
    {
        public const int BOSS_MAPS = 7, BOSS_GATES = 10, BOSS_FIGHTS = 3, SUPPORT_TIMES = 3, SUPPORT_WAIT = 300, SUPPORT_BUY = 20, SUPPORT_SKIP = 10, HISTORY = 20;

        bool Boss(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            Team t = p.team;
            int mode = v.aNumber.Count > 0 ? (int)v.aNumber[0] : 1;
            switch (service)
            {
                case 123:  // BATTLE_HISTORY: the last matches, newest first
                    var log = new List<ProtoEndgame>(p.history);
                    log.Reverse();
                    reply.Add(Act(123, log));
                    return true;
                case 45:   // MAP_BOSS_STATUS N[mode]: stars of the cleared gates in order (super: and the fights per gate)
                    var stars = new ListCommonVector();
                    stars.aVector.Add(Num());
                    stars.aVector.Add(Num());
                    for (int g = 1; p.bossStars.TryGetValue(mode * 1000 + g, out int star); g++)
                    {
                        stars.aVector[0].aNumber.Add(star);
                        stars.aVector[1].aNumber.Add(Fights(p, mode * 1000 + g));
                    }
                    reply.Add(Act(45, stars));
                    return true;
                case 140:  // MAP_BOSS_AWARD_STATUS N[mode]: per map 0 nothing to take, 1 cleared, 2 all stars
                    CommonVector awards = Num();
                    for (int i = 0; i < BOSS_MAPS; i++) awards.aNumber.Add(BossAward(p, mode, i));
                    reply.Add(Act(140, awards));
                    return true;
                case 141:  // MAP_BOSS_GET_AWARD N[map, award, mode] -> the reward list (full form)
                    int map = (int)v.aNumber[0], kind = BossAward(p, (int)v.aNumber[2], map);
                    CommonVector got = Num();
                    if (kind > 0 && kind == v.aNumber[1])
                    {
                        p.bossAward[(int)v.aNumber[2] * 1000 + map] = kind;
                        long gold = 1000 * (map + 1);
                        p.gold += gold;
                        got.aNumber.AddRange(new[] { RewardModel.GOLD, p.gold, gold });
                        if (kind == 2)
                        {
                            p.gem += 10;
                            got.aNumber.AddRange(new[] { RewardModel.GEM, p.gem, 10 });
                            foreach (int item in new[] { ItemUseModel.ITEM_TNT, ItemUseModel.ITEM_CURE, ItemUseModel.ITEM_REVIVAL })
                                Add(p.items, item, 2, RewardModel.ITEM_CONSUME, got.aNumber);
                        }
                    }
                    else reply.Add(Act(BemConstants.SLIDE_MSG, Text("There is no award to take on this map.")));
                    reply.Add(Act(141, got));
                    return true;
                case 25:   // in a boss room: N[gate, mode] (ChoseGateController.PlayClick) starts the fight at once; the room's Start alone does not
                    if (t == null || t.type != RoomModel.BOSS) return false;
                    int gate = mode, bossMode = v.aNumber.Count > 1 ? (int)v.aNumber[1] : 1;
                    string why = v.aNumber.Count < 2 ? "Choose a boss map and a gate first."
                        : t.host != p ? "Only the host of the room can start."
                        : p.match != null ? "You are already in a battle."
                        : bossMode < 1 || bossMode > 2 || gate < 1 || gate > BOSS_MAPS * BOSS_GATES ? "This gate does not exist."
                        : gate > 1 && !p.bossStars.ContainsKey(bossMode * 1000 + gate - 1) ? "This gate is not open yet."
                        : bossMode == 2 && Fights(p, 2000 + gate) >= BOSS_FIGHTS ? "No fights left on this gate today." : null;
                    if (why != null) reply.Add(Act(BemConstants.SLIDE_MSG, Text(why)));
                    else
                    {
                        Match m = StartMatch(RoomModel.BOSS, 61 + (gate - 1) % 9, 0, new List<List<PlayerData>> { new List<PlayerData>(t.members) }, t);
                        m.gate = gate;
                        m.activity = bossMode;
                    }
                    return true;
                case 44:   // CLEAR_BOSS N[gate, mode, numbAtk]: a 3-star gate swept -> the reward list (full form)
                    int key = (int)v.aNumber[1] * 1000 + (int)v.aNumber[0], times = (int)v.aNumber[2];
                    if (!p.bossStars.TryGetValue(key, out int best) || best < 3) return Refuse(reply, "Only a gate cleared with 3 stars can be swept.");
                    if (times < 1 || key / 1000 == 2 && Fights(p, key) + times > BOSS_FIGHTS) return Refuse(reply, "No fights left on this gate today.");
                    if (key / 1000 == 2) p.bossFights[key] = Fights(p, key) + times;
                    reply.Add(Act(44, Num(GateReward(p, key % 1000, times, true).ToArray())));
                    return true;
                case 34:   // TEAM_STATUS (Rooms answers it): in a boss room the support status comes first
                    if (t != null && t.type == RoomModel.BOSS) reply.Add(Act(BemConstants.SUPPORT_STATUS, Support(p)));
                    return false;
                case 23:   // FRIEND_INVITE from a boss room (Rooms sends it): uses a support
                    if (t == null || t.type != RoomModel.BOSS) return false;
                    if (Support(p).aNumber[0] != 0)
                    {
                        reply.Add(Act(BemConstants.SLIDE_MSG, Text("No support left now.")));
                        reply.Add(Act(23));
                        return true;
                    }
                    p.supportUsed++;
                    p.supportWait = PlayerData.Now() + SUPPORT_WAIT;
                    reply.Add(Act(BemConstants.SUPPORT_STATUS, Support(p)));
                    return false;
                case 400:  // BUY_SUPPORT: skip the wait (status 1) or buy one more (status 2) -> N[gem]
                    long status = Support(p).aNumber[0], fee = status == 1 ? SUPPORT_SKIP : SUPPORT_BUY;
                    if (status == 0) reply.Add(Act(BemConstants.SLIDE_MSG, Text("You can invite a friend now.")));
                    else if (p.gem < fee) reply.Add(Act(BemConstants.SLIDE_MSG, Text("Not enough gems.")));
                    else
                    {
                        p.gem -= fee;
                        if (status == 1) p.supportWait = 0;
                        else p.supportUsed--;
                        reply.Add(Act(400, Num(p.gem)));
                    }
                    reply.Add(Act(BemConstants.SUPPORT_STATUS, Support(p)));
                    return true;
            }
            return false;
        }

        // admin "boss NAME|MODE|GATES|FIGHTS": the mode's gates 1..GATES cleared with 3 stars, each fought FIGHTS times today
        string BossCommand(PlayerData p, string[] a)
        {
            if (a.Length < 4 || !int.TryParse(a[1], out int mode) || !int.TryParse(a[2], out int gates) || !int.TryParse(a[3], out int fights))
                return "boss NAME|MODE|GATES|FIGHTS";
            Fights(p, 0);   // a new day's counts cleared before these are set
            for (int key = mode * 1000 + 1; key <= mode * 1000 + gates; key++)
            {
                p.bossStars[key] = 3;
                p.bossFights[key] = fights;
            }
            return "cleared";
        }

        // 0 nothing to take, 1 the ten gates cleared, 2 all thirty stars (what is not taken yet)
        static int BossAward(PlayerData p, int mode, int map)
        {
            int cleared = 0, stars = 0;
            for (int g = map * 10 + 1; g <= map * 10 + BOSS_GATES; g++)
                if (p.bossStars.TryGetValue(mode * 1000 + g, out int s)) { cleared++; stars += s; }
            int can = cleared < BOSS_GATES ? 0 : stars < 3 * BOSS_GATES ? 1 : 2;
            return p.bossAward.TryGetValue(mode * 1000 + map, out int taken) && taken >= can ? 0 : can;
        }

        // N[status 0 free / 1 waiting / 2 used up, fee to buy one, fee to skip the wait, seconds left]
        static CommonVector Support(PlayerData p)
        {
            long left = Math.Max(0, p.supportWait - PlayerData.Now());
            return Num(p.supportUsed >= SUPPORT_TIMES ? 2 : left > 0 ? 1 : 0, SUPPORT_BUY, SUPPORT_SKIP, left);
        }

        // battle items as ProtoPlayerInfo.aItem pairs [id, count]: the chosen ones still owned
        static List<int> BattleItems(PlayerData p)
        {
            var pairs = new List<int>();
            foreach (int id in p.battleItems)
                if (p.items.TryGetValue(id, out long n) && n > 0) pairs.AddRange(new[] { id, (int)n });
            return pairs;
        }

        // at the end of a match: the battle items used are spent, the match goes into the log (its rewards in the short
        // form the log reads), the arena moves on
        void AfterMatch(Match m, PlayerData p, ProtoEndgame mine)
        {
            if (m.core.getUnit(p.id) is global::Player u)
                foreach (int id in p.battleItems)
                    if (p.items.TryGetValue(id, out long n) && u.lstItem.TryGetValue(id, out int left) && left < n) p.items[id] = left;
            p.history.Add(new ProtoEndgame { winTeam = mine.winTeam, mode = mine.mode, aUser = mine.aUser, aReward = Gained(mine.aReward) });
            if (p.history.Count > HISTORY) p.history.RemoveAt(0);
            ArenaEnd(m, p, mine);
        }

        // the short form (type, [id,] gained) of an end-of-match reward list: gold and trophies (type, total, gained),
        // exp (type, level, exp, gained), materials (type, id, total, gained); a new rank is no reward
        static List<long> Gained(List<long> full)
        {
            var list = new List<long>();
            for (int i = 0; i < full.Count; i++)
            {
                long type = full[i];
                if (type == RewardModel.UPDATE_RANK_ID) { i++; continue; }
                list.Add(type);
                if (type == RewardModel.MATERIAL) list.Add(full[++i]);
                i += type == RewardModel.EXP ? 3 : 2;
                list.Add(full[i]);
            }
            return list;
        }

        // a boss gate: every fight counts, a cleared gate keeps its best stars; the full-form reward list
        List<long> BossReward(Match m, PlayerData p)
        {
            bool cleared = Cleared(m, out _);
            int key = m.activity * 1000 + m.gate;
            p.bossFights[key] = Fights(p, key) + 1;
            if (cleared)
            {
                double took = (DateTime.UtcNow - m.created).TotalSeconds;
                p.bossStars[key] = Math.Max(p.bossStars.TryGetValue(key, out int had) ? had : 0, took <= 90 ? 3 : took <= 180 ? 2 : 1);
            }
            return GateReward(p, m.gate, 1, cleared);
        }

        // a gate's reward, times over (a sweep gives it as often as the fights it uses): gold when cleared, exp
        static List<long> GateReward(PlayerData p, int gate, int times, bool cleared)
        {
            var list = new List<long>();
            if (cleared)
            {
                long gold = 100 * (gate % 10 + 1) * times;
                p.gold += gold;
                list.AddRange(new[] { RewardModel.GOLD, p.gold, gold });
            }
            long exp = (cleared ? 20 : 10) * times;
            p.AddExp(exp);
            list.AddRange(new[] { RewardModel.EXP, p.level, p.exp, exp });
            return list;
        }

        // the fights on a gate today (mode * 1000 + gate; a new day starts them again)
        static int Fights(PlayerData p, int key)
        {
            if (p.bossDay != Today()) { p.bossDay = Today(); p.bossFights.Clear(); }
            return p.bossFights.TryGetValue(key, out int n) ? n : 0;
        }
    }
}
