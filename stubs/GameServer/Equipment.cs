// Part of the plain stand-in for the game's servers, not the real server: the inventory, using items, the equipment and its upgrades.
using System;
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // The stand-in's own rules (the code fixes none): a gold chest gives CHEST_GOLD gold for a key; a bomb refine succeeds
    // when its chance (the client's sum) reaches 100%, else the gold and materials are lost; a material sells for half its
    // atomic price; a costume, pet star or gadget upgrade always succeeds when paid.
    public partial class SocketServer
    {
        public const int CHEST_GOLD = 1000, LUCKY_PERCENT = 30;

        bool Equipment(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            List<long> n = v.aNumber;
            switch (service)
            {
                case 66:   // ITEM_ACTION_USE N[id, n, ...] (S[name]) -> N[left, x2 exp, RL...] (S[name])
                    return Use(p, (int)n[0], n[1], v, reply);
                case 69:   // GET_ITEM_USE: the battle items held [id, count] (nothing reads it)
                    CommonVector battle = Num();
                    foreach (var i in p.items) if (db.dataItemConsume[i.Key].equip == 1) battle.aNumber.AddRange(new[] { i.Key, i.Value });
                    reply.Add(Act(69, battle));
                    return true;
                case 136:  // EQUIP_AVATAR N[avatar array]: kept when the player owns the hero and the costume
                    if (n.Count == PlayerAvatar.SIZE && p.heroes.ContainsKey((int)n[PlayerAvatar.CHARACTER])
                        && p.costumes.TryGetValue((int)n[PlayerAvatar.AVATAR], out int[] worn) && worn[0] > 0)
                        for (int i = 0; i < n.Count; i++) if (i != PlayerAvatar.USER_AVATAR) p.avatar[i] = (int)n[i];
                    return true;
                case 135:  // UPGRADE_CLOTHES N[hero, costume] -> [1 ok / 0, costume, gold, level, fragments]
                    int cid = (int)n[1];
                    if (!db.dataSetAvatar.TryGetValue(cid, out AvatarModel cm) || !p.costumes.TryGetValue(cid, out int[] c)) return Refuse(reply, "Not enough fragments.");
                    long frag = (c[0] + 1) * 10 * cm.rank, cost = c[0] > 0 ? BombConstant.GoldAvatarUpLevel(cm.rank, c[0] + 1) : 0;
                    if (c[0] >= BombConstant.LEVEL_AVATAR_MAX || c[1] < frag) return Refuse(reply, "Not enough fragments.");
                    bool paid = p.gold >= cost;
                    if (!paid && c[0] == 0) return Refuse(reply, "Not enough gold.");
                    if (paid) { p.gold -= cost; c[1] -= (int)frag; c[0]++; }
                    reply.Add(Act(135, Num(paid ? 1 : 0, cid, p.gold, c[0], c[1])));
                    return true;
                case 137:  // PET_EAT N[pet, (food, count)...] -> [pet, level, exp, (food, left)...]
                    if (!p.pets.TryGetValue((int)n[0], out long[] pet) || pet[1] == 0) return Refuse(reply, "You have no such pet.");
                    for (int i = 1; i + 1 < n.Count; i += 2)
                        if (Has(p.petFood, (int)n[i]) < n[i + 1] || n[i + 1] < 1) return Refuse(reply, "You do not have that much food.");
                    CommonVector fed = Num(n[0], 0, 0);
                    for (int i = 1; i + 1 < n.Count; i += 2)
                    {
                        p.petFood[(int)n[i]] -= n[i + 1];
                        pet[0] += db.dataPetFood[(int)n[i]].exp * n[i + 1];
                        fed.aNumber.AddRange(new[] { n[i], p.petFood[(int)n[i]] });
                    }
                    int petRank = db.dataPet[(int)n[0]].rank;
                    while (pet[1] < BombConstant.LEVEL_PET_MAX && pet[0] >= BombConstant.ExpPetUpLevel((int)pet[1] + 1, petRank))   // as PopupPetFood counts
                        pet[0] -= (long)BombConstant.ExpPetUpLevel((int)++pet[1], petRank);
                    fed.aNumber[1] = pet[1];
                    fed.aNumber[2] = pet[0];
                    reply.Add(Act(137, fed));
                    return true;
                case 134:  // UPGRADE_STAR_PET N[pet] -> [pet, star (0 = newly owned), fragments]
                    if (!p.pets.TryGetValue((int)n[0], out pet)) return Refuse(reply, "Not enough fragments.");
                    int need = BombConstant.FragmentPetUpStar((int)pet[2] - (pet[1] == 0 ? 1 : 0), db.dataPet[(int)n[0]].rank);
                    if (pet[1] > 0 && pet[2] >= BombConstant.STAR_PET_MAX) return Refuse(reply, "The pet has the most stars.");
                    if (pet[3] < need) return Refuse(reply, "Not enough fragments.");
                    pet[3] -= need;
                    if (pet[1] == 0) { pet[1] = 1; pet[2] = 0; }
                    else pet[2]++;
                    reply.Add(Act(134, Num(n[0], pet[2], pet[3])));
                    return true;
                case 183:  // UPGRADE_PET N[pet]: the next evolution for Omega gems -> [pet, petLv, omega left]
                    if (!p.pets.TryGetValue((int)n[0], out pet) || pet[1] == 0) return Refuse(reply, "You have no such pet.");
                    PetModel pm = db.dataPet[(int)n[0]];
                    int stage = (int)pet[4];
                    if (stage >= pm.evolutionAvatar.Count) return Refuse(reply, "The pet cannot evolve further.");
                    if (pet[2] < pm.evolutionStar[stage]) return Refuse(reply, "The pet needs " + pm.evolutionStar[stage] + " stars.");
                    if (Has(p.items, ItemConsumeModel.GEM_OMEGA) < pm.evolutionMega[stage]) return Refuse(reply, "Not enough Omega gems.");
                    p.items[ItemConsumeModel.GEM_OMEGA] -= pm.evolutionMega[stage];
                    pet[4]++;
                    reply.Add(Act(183, Num(n[0], pet[4], p.items[ItemConsumeModel.GEM_OMEGA])));
                    return true;
                case 144:  // LIST_SYMBOL: [id, owned 1, require, progress] each
                    CommonVector symbols = Num();
                    foreach (SymbolModel s in db.dataSymbol.symbol)
                    {
                        long require = s.id == 1 ? 1 : s.id == 2 ? 1000 : s.id == 3 ? 50 : 6, at = s.id == 2 ? 0 : s.id == 4 ? p.rank : p.wins;
                        symbols.aNumber.AddRange(new[] { s.id, at >= require ? 1 : 0, require, Math.Min(at, require) });
                    }
                    reply.Add(Act(144, symbols));
                    return true;
                case 148:  // LIST_UFO: [id, atk, hp, priceType, price, owned] each
                    CommonVector ufos = Num();
                    foreach (UFOModel u in db.dictUfo.Values)
                    {
                        long[] own = p.ufos.TryGetValue(u.idItem, out long[] o) ? o : new long[] { u.atk, u.hp };
                        ufos.aNumber.AddRange(new long[] { u.idItem, own[0], own[1], RewardModel.GEM, 10 * u.rank, o != null ? 1 : 0 });
                    }
                    reply.Add(Act(148, ufos));
                    return true;
                case 147:  // LIST_UFO_STONE: [stone, count] each
                    CommonVector stones = Num();
                    foreach (var s in p.stones) stones.aNumber.AddRange(new[] { s.Key, s.Value });
                    reply.Add(Act(147, stones));
                    return true;
                case 149:  // UPGRADE_UFO N[ufo, (stone, count)...] -> [ufo, atk, hp, (stone, left)...]; atk + hp stop at UFO_POINT_MAX
                    if (!p.ufos.TryGetValue((int)n[0], out long[] ufo)) return Refuse(reply, "You have no such UFO.");
                    for (int i = 1; i + 1 < n.Count; i += 2)
                        if (Has(p.stones, (int)n[i]) < n[i + 1] || n[i + 1] < 1) return Refuse(reply, "You do not have that many stones.");
                    CommonVector up = Num(n[0], 0, 0);
                    for (int i = 1; i + 1 < n.Count; i += 2)
                    {
                        StoneModel st = db.dictStone[(int)n[i]];
                        p.stones[st.idItem] -= n[i + 1];
                        ufo[0] = Math.Min(ufo[0] + st.atk * n[i + 1], BombConstant.UFO_POINT_MAX);
                        ufo[1] = Math.Min(ufo[1] + st.hp * n[i + 1], BombConstant.UFO_POINT_MAX);
                        up.aNumber.AddRange(new[] { n[i], p.stones[st.idItem] });
                    }
                    up.aNumber[1] = ufo[0];
                    up.aNumber[2] = ufo[1];
                    reply.Add(Act(149, up));
                    return true;
                case 130:  // LIST_COST_MATERIAL: [id, atomic, atomic] each
                    CommonVector costs = Num();
                    foreach (MaterialModel m in db.dictMaterial.Values) costs.aNumber.AddRange(new long[] { m.idItem, m.atomic, m.atomic });
                    reply.Add(Act(130, costs));
                    return true;
                case 131:  // BUY_MATERIAL / 133 SELL_MATERIAL N[id, count] -> [atomic, id, count]
                case 133:
                    if (!db.dictMaterial.TryGetValue((int)n[0], out MaterialModel mat) || n[1] < 1) return Refuse(reply, "No such material.");
                    if (service == 131 && p.atomic < mat.atomic * n[1]) return Refuse(reply, "Not enough atomic.");
                    if (service == 133 && Has(p.materials, mat.idItem) < n[1]) return Refuse(reply, "You do not have that many.");
                    p.atomic += service == 131 ? -mat.atomic * n[1] : mat.atomic * n[1] / 2;
                    p.materials[mat.idItem] = Has(p.materials, mat.idItem) + (service == 131 ? n[1] : -n[1]);
                    reply.Add(Act(service, Num(p.atomic, mat.idItem, p.materials[mat.idItem])));
                    return true;
                case 132:  // UPGRADE_BOMB N[bomb, lucky, materials...] -> [1, level, gold, 0, (material, left)...] or [0]
                    return Refine(p, (int)n[0], n[1] > 0, n.GetRange(2, n.Count - 2), reply);
                case 142:  // UPGRADE_GADGET N[gadget] -> [gadget, level, gold]
                    if (!p.gadgets.TryGetValue((int)n[0], out long[] g)) return Refuse(reply, "You have no such gadget.");
                    long price = ItemGadgetModel.goldUpgrade((int)g[1] + 1, db.dataItemGadget[(int)g[0]].rank);
                    if (g[1] >= ItemGadgetModel.LEVEL_MAX) return Refuse(reply, "The gadget is at its top level.");
                    if (p.gold < price) return Refuse(reply, "Not enough gold.");
                    p.gold -= price;
                    reply.Add(Act(142, Num(n[0], ++g[1], p.gold)));
                    return true;
                case 300:  // LIST_GRAFT_TAB -> N[tab ids] S[names]
                    reply.Add(Act(300, new CommonVector { aNumber = { RewardModel.BOMB, RewardModel.ITEM_GADGET }, aString = { "Bombs", "Gadgets" } }));
                    return true;
                case 301:  // LIST_GRAFT_DETAIL N[tab] -> N[(type, id)...] S[names]
                    CommonVector made = Num();
                    if (n[0] == RewardModel.BOMB)
                        foreach (BombModel m in db.dictBomb.Values) { made.aNumber.AddRange(new long[] { RewardModel.BOMB, m.idItem }); made.aString.Add(m.itemName); }
                    if (n[0] == RewardModel.ITEM_GADGET)
                        foreach (ItemGadgetModel m in db.dataItemGadget.Values) { made.aNumber.AddRange(new long[] { RewardModel.ITEM_GADGET, m.idItem }); made.aString.Add(m.itemName); }
                    reply.Add(Act(301, made));
                    return true;
                case 302:  // LIST_GRAFT_COMPONENT N[type, id] -> what it takes (preview form)
                case 303:  // GRAFT_ITEM N[type, id] -> the reward list: what it took, the item made
                    List<long> parts = Recipe((int)n[0], (int)n[1]);
                    if (parts == null) return Refuse(reply, "This cannot be crafted.");
                    if (service == 302)
                    {
                        reply.Add(Act(302, Num(parts.ToArray())));
                        return true;
                    }
                    if (p.gold < parts[1]) return Refuse(reply, "Not enough gold.");
                    var given = new List<long>();
                    for (int i = 2; i + 2 < parts.Count; i += 3)
                    {
                        long[] have = Count(p, (int)parts[i], (int)parts[i + 1]);
                        if (have == null || have[0] < parts[i + 2]) return Refuse(reply, "You do not have the parts.");
                    }
                    given.AddRange(new[] { RewardModel.GOLD, p.gold -= parts[1], -parts[1] });
                    for (int i = 2; i + 2 < parts.Count; i += 3) Give(p, (int)parts[i], (int)parts[i + 1], -parts[i + 2], given);
                    Give(p, (int)n[0], (int)n[1], 1, given);
                    reply.Add(Act(303, Num(given.ToArray())));
                    return true;
            }
            return false;
        }

        // what crafting takes (preview form: gold 1000 x rank, then 5 materials of the bomb's element of its rank, or 5 stones
        // of the gadget's rank), or null
        List<long> Recipe(int type, int id)
        {
            if (type == RewardModel.BOMB && db.dictBomb.TryGetValue(id, out BombModel b))
                return new List<long> { RewardModel.GOLD, 1000 * b.rank, RewardModel.MATERIAL, 5 * (b.bombType - 1) + b.rank, 5 };
            if (type == RewardModel.ITEM_GADGET && db.dataItemGadget.TryGetValue(id, out ItemGadgetModel g))
                return new List<long> { RewardModel.GOLD, 1000 * g.rank, RewardModel.STONE, Math.Min(g.rank, db.dictStone.Count), 5 };
            return null;
        }

        bool Use(PlayerData p, int id, long count, CommonVector v, List<Action> reply)
        {
            List<long> n = v.aNumber;
            if (!db.dataItemConsume.TryGetValue(id, out ItemConsumeModel item) || item.use == 0) return Refuse(reply, "This item cannot be used.");
            if (item.equip == 1) return Refuse(reply, "This item is used in battle.");
            if (count < 1 || Has(p.items, id) < count) return Refuse(reply, "You do not have that many.");
            var got = new List<long>();
            string name = null;
            switch (id)
            {
                case ItemConsumeModel.CHANGE_NAME:
                    name = v.aString.Count > 0 ? v.aString[0].Trim() : "";
                    if (name == "") return Refuse(reply, "Please enter a name.");
                    p.name = name;
                    break;
                case ItemConsumeModel.CHEST_GOLD:
                    if (Has(p.items, ItemConsumeModel.KEY_GOLD) < count) return Refuse(reply, "You need a gold key for each chest.");
                    p.items[ItemConsumeModel.KEY_GOLD] -= count;
                    got.AddRange(new[] { RewardModel.GOLD, p.gold += CHEST_GOLD * count, CHEST_GOLD * count });
                    break;
                case ItemConsumeModel.EGG:   // N[egg, 1, pet]
                    if (n.Count < 3 || !db.dataPet.ContainsKey((int)n[2])) return Refuse(reply, "Please choose a pet.");
                    if (p.pets.TryGetValue((int)n[2], out long[] had) && had[1] > 0) Give(p, RewardModel.PET_FRAGMENT, (int)n[2], 10, got);
                    else Give(p, RewardModel.PET, (int)n[2], 1, got);
                    break;
                case ItemConsumeModel.TRANS_LEVEL_BOMB:   // N[item, 1, from, to]: the level of from goes to to, from starts again at 1
                case ItemConsumeModel.TRANS_LEVEL_GADGET:
                    var owned = id == ItemConsumeModel.TRANS_LEVEL_BOMB ? p.bombs : p.gadgets;
                    int type = id == ItemConsumeModel.TRANS_LEVEL_BOMB ? RewardModel.BOMB : RewardModel.ITEM_GADGET;
                    if (n.Count < 4 || !owned.TryGetValue((int)n[2], out long[] from) || !owned.TryGetValue((int)n[3], out long[] to) || from == to)
                        return Refuse(reply, "Please choose two items.");
                    if (from[1] <= to[1]) return Refuse(reply, "The first item's level is not higher.");
                    to[1] = from[1];
                    from[1] = 1;
                    got.AddRange(new[] { type, n[2], from[0], from[1], type, n[3], to[0], to[1] });
                    break;
                default:   // the boxes: N[box, 1, type, choice], one of what 67 lists
                    if (n.Count < 4) return Refuse(reply, "Please choose what to open.");
                    List<long> content = BoxContent(id);
                    int at = -1;
                    for (int i = 0; i + 2 < content.Count; i += 3) if (content[i] == n[2] && content[i + 1] == n[3]) at = i;
                    if (at < 0) return Refuse(reply, "The box does not hold this.");
                    Give(p, (int)content[at], (int)content[at + 1], content[at + 2], got);
                    break;
            }
            p.items[id] -= count;
            CommonVector done = Num(p.items[id], 0);
            done.aNumber.AddRange(got);
            if (name != null) done.aString.Add(name);
            reply.Add(Act(66, done));
            return true;
        }

        bool Refine(PlayerData p, int bomb, bool lucky, List<long> mats, List<Action> reply)
        {
            if (!p.bombs.TryGetValue(bomb, out long[] b)) return Refuse(reply, "You have no such bomb.");
            if (b[1] >= BombConstant.BOMB_LEVEL_MAX) return Refuse(reply, "The bomb is at its top level.");
            long cost = BombConstant.GoldUpgradeBomb(db.dictBomb[(int)b[0]].rank, (int)b[1] + 1);
            if (p.gold < cost) return Refuse(reply, "Not enough gold.");
            var use = new Dictionary<int, long>();
            foreach (long m in mats) use[(int)m] = (use.TryGetValue((int)m, out long k) ? k : 0) + 1;
            foreach (var u in use)
                if (Has(p.materials, u.Key) < u.Value) return Refuse(reply, "You do not have these materials.");
            if (lucky && Has(p.items, ItemConsumeModel.LUCKY_STONE) < 1) return Refuse(reply, "You have no lucky stone.");
            // the client's chance: each material's share of the points the next level needs, plus the lucky stone
            float percent = lucky ? LUCKY_PERCENT : 0;
            foreach (long m in mats) percent += (float)Math.Round((float)db.dictMaterial[(int)m].point / db.dictUpgradeBommb[(int)b[1] + 1].requirePoint * 100f);
            p.gold -= cost;
            if (lucky) p.items[ItemConsumeModel.LUCKY_STONE]--;
            CommonVector done = Num(percent >= 100 ? 1 : 0, percent >= 100 ? ++b[1] : b[1], p.gold, 0);
            foreach (var u in use)
            {
                p.materials[u.Key] -= u.Value;
                done.aNumber.AddRange(new[] { u.Key, p.materials[u.Key] });
            }
            reply.Add(Act(132, done));
            return true;
        }
    }
}
