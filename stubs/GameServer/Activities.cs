// Part of the plain stand-in for the game's servers, not the real server: the activities (hunting, material, world boss) and their battles.
using System;
using System.Collections.Generic;
using com.proto;
using UnityEngine;
using Action = com.proto.Action;

namespace GameServer
{
    // The stand-in's own rules (the code fixes none): five gates each, gate L open from user level 1 + 5(L-1), five attempts
    // a day per activity, 300 s between two (skipped for ACT_SKIP_GEM gems), played alone against the monsters of a
    // monster map (hunting gate L: map 60+L, material gate L: map 64+L, world boss: map 69); cleared = every monster down.
    public partial class SocketServer
    {
        public const int ACT_TIMES = 5, ACT_WAIT = 300, ACT_SKIP_GEM = 10, GATES = 5, BOSS_MAP = 69, MATERIAL_RANK = 1;
        const int HUNTING = ActionSceneController.ACTION_HUNTING, WORLD_BOSS = ActionSceneController.ACTION_WORLD_BOSS,
            MATERIAL = ActionSceneController.ACTION_MATERIAL;

        static int GateLevel(int gate) => 1 + 5 * (gate - 1);
        static int GateMap(int action, int gate) => action == HUNTING ? 60 + gate : action == MATERIAL ? 64 + gate : BOSS_MAP;

        bool Activity(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            int today = (int)(PlayerData.Now() / 86400);
            if (p.actDay != today)
            {
                p.actDay = today;
                p.actLeft = new[] { 0, ACT_TIMES, ACT_TIMES, ACT_TIMES };
            }
            switch (service)
            {
                case 200:   // ACTION_STATUS
                    var list = new ListCommonVector();
                    list.aVector.Add(new CommonVector { aNumber = { HUNTING, p.actLeft[HUNTING] }, aString = { "Hunt monsters for gold." } });
                    // the world boss is open (1) for the rest of the day: the client closes it when that countdown ends
                    list.aVector.Add(new CommonVector { aNumber = { WORLD_BOSS, 1, 86400 - PlayerData.Now() % 86400 }, aString = { "Hit the world boss as hard as you can." } });
                    list.aVector.Add(new CommonVector { aNumber = { MATERIAL, p.actLeft[MATERIAL] }, aString = { "Win materials for your bombs." } });
                    list.aVector.Add(new CommonVector { aNumber = { ActionSceneController.ACTION_WAR_CLAN, 1, 86400 - PlayerData.Now() % 86400 }, aString = { "Clans fight for the gates until midnight." } });   // Clans.cs
                    list.aVector.Add(new CommonVector { aNumber = { ActionSceneController.ACTION_ARENA, 1, 86400 - PlayerData.Now() % 86400 }, aString = { "Win the arena's knock-out." } });
                    reply.Add(Act(200, list));
                    return true;
                case 210:   // HUNTING_STATUS: [enemy ids], then [level, gold, level required] per gate
                    ProtoGameStatus hunt = ActivityStatus(p, HUNTING);
                    CommonVector enemies = Num();
                    for (int g = 1; g <= GATES; g++)
                        foreach (Monster m in MapMonsters(GateMap(HUNTING, g)))
                            if (!enemies.aNumber.Contains(m.monsterId)) enemies.aNumber.Add(m.monsterId);
                    hunt.info.aVector.Add(enemies);
                    for (int g = 1; g <= GATES; g++) hunt.info.aVector.Add(Num(g, 1000 * g, GateLevel(g)));
                    reply.Add(Act(210, hunt));
                    return true;
                case 212:   // MATERIAL_STATUS: per gate [level, toxic, element, level required, ranks of the materials won]
                    ProtoGameStatus material = ActivityStatus(p, MATERIAL);
                    for (int g = 1; g <= GATES; g++) material.info.aVector.Add(Num(g, g, g, GateLevel(g), MATERIAL_RANK));
                    reply.Add(Act(212, material));
                    return true;
                case 214:   // WORLD_BOSS_STATUS: the best damages, [rank, level, damage, avatar...] S[name]
                    ProtoGameStatus boss = ActivityStatus(p, WORLD_BOSS);
                    var best = new List<PlayerData>(players.Values).FindAll(o => o.bossDamage > 0);
                    best.Sort((a, b) => b.bossDamage.CompareTo(a.bossDamage));
                    for (int i = 0; i < best.Count && i < 10; i++)
                    {
                        CommonVector row = Num(i + 1, best[i].level, best[i].bossDamage);
                        foreach (int a in best[i].avatar) row.aNumber.Add(a);
                        row.aString.Add(best[i].name);
                        boss.info.aVector.Add(row);
                    }
                    reply.Add(Act(214, boss));
                    return true;
                case 211:   // JOIN_HUNTING N[gate] / 213 JOIN_MATERIAL N[gate] / 215 JOIN_WORLD_BOSS
                case 213:
                case 215:
                    int action = service == 211 ? HUNTING : service == 213 ? MATERIAL : WORLD_BOSS;
                    int gate = action == WORLD_BOSS ? 1 : v.aNumber.Count > 0 ? (int)v.aNumber[0] : 0;
                    string why = gate < 1 || gate > GATES || MapJson(GateMap(action, gate)) == null ? "This gate is closed."
                        : p.level < GateLevel(gate) ? "Your level is too low for this gate."
                        : p.actLeft[action] <= 0 ? "No attempts left today."
                        : action != WORLD_BOSS && p.actWait[action] > PlayerData.Now() ? "Please wait for the next attempt."
                        : p.match != null || p.team != null && p.team.searching ? "You are already in a battle." : null;
                    if (why != null) reply.Add(Act(BemConstants.SLIDE_MSG, Text(why)));
                    else
                    {
                        LeaveTeam(p);
                        p.actLeft[action]--;
                        if (action != WORLD_BOSS) p.actWait[action] = PlayerData.Now() + ACT_WAIT;
                        Match m = StartMatch(RoomModel.HOATDONG, GateMap(action, gate), 0, new List<List<PlayerData>> { new List<PlayerData> { p } });
                        m.gate = gate;
                        m.activity = action;
                    }
                    reply.Add(Act(service));
                    return true;
                case 217:   // SKIP_WAITTING_HUNTING / 218 SKIP_WAITTING_MATERIAL: pay to start again at once -> N[gem]
                case 218:
                    int skip = service == 217 ? HUNTING : MATERIAL;
                    if (p.actWait[skip] > PlayerData.Now())
                    {
                        if (p.gem < ACT_SKIP_GEM) return Refuse(reply, "Not enough gems.");
                        p.gem -= ACT_SKIP_GEM;
                        p.actWait[skip] = 0;
                    }
                    reply.Add(Act(service, Num(p.gem)));
                    return true;
            }
            return false;
        }

        ProtoGameStatus ActivityStatus(PlayerData p, int action) =>
            new ProtoGameStatus { status = 1, numberAtk = p.actLeft[action], cownDown = (int)Math.Max(0, p.actWait[action] - PlayerData.Now()), fee = ACT_SKIP_GEM };

        static Monster[] MapMonsters(int mapId)
        {
            string json = MapJson(mapId);
            return json == null ? new Monster[0] : JsonUtility.FromJson<MapData>(json).monsters;
        }

        // the monsters the core holds at the start: all down = cleared; damage = hp they lost
        static bool Cleared(Match m, out long damage)
        {
            damage = 0;
            bool down = m.monsters.Count > 0;
            foreach (var mon in m.monsters)
            {
                float hp = m.core.getUnit(mon.Key) is global::Player u ? Math.Max(0f, u.currHp) : 0f;
                damage += (long)(mon.Value - hp);
                if (hp > 0f) down = false;
            }
            return down;
        }

        List<long> ActivityReward(Match m, PlayerData p)
        {
            var list = new List<long>();
            bool cleared = Cleared(m, out long damage);
            if (m.activity == HUNTING && cleared)
            {
                long gold = 1000 * m.gate;
                p.gold += gold;
                list.AddRange(new[] { RewardModel.GOLD, p.gold, gold });
            }
            if (m.activity == MATERIAL && cleared)
            {
                int id = 5 * (m.gate - 1) + MATERIAL_RANK;   // of the gate's element (GateMaterialController's id rule)
                p.materials[id] = (p.materials.TryGetValue(id, out long n) ? n : 0) + 2;
                list.AddRange(new[] { RewardModel.MATERIAL, id, p.materials[id], 2 });
            }
            if (m.activity == WORLD_BOSS) p.bossDamage = Math.Max(p.bossDamage, damage);
            long exp = cleared ? 20 * m.gate : 10;
            p.AddExp(exp);
            list.AddRange(new[] { RewardModel.EXP, p.level, p.exp, exp });
            return list;
        }
    }
}
