// Part of the plain stand-in for the game's servers, not the real server: the shop, the store and its payments, profile avatars, gem exchanges.
using System;
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // The stand-in's own rules (the code fixes none): prices from the item's rank, shop lists kept 3 hours, the black market
    // (200) holds a few limited lots and is made again for SHOP_FEE gems; an IAP pack pays its gems only with a receipt,
    // a card top-up is never paid (no card can be checked here); a month card pays CARD_GEMS[card] gems once a day for 30 days.
    public partial class SocketServer
    {
        public const int SHOP_TIME = 10800, SHOP_FEE = 10, CARD_DAYS = 30, EXCHANGES = 10, EXCHANGE_PRICE = 10;
        public static readonly long[] PACK_GEMS = { 100, 500, 1000, 2000, 5000, 10000, 300, 750 };   // IAP packs 0-5, month cards 6, 7
        public static readonly long[] CARD_GEMS = { 30, 100 };

        bool Shop(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            switch (service)
            {
                case 65:   // FORCE_REFRESH_SHOP N[shopType]: the gems left (SYNC_MONEYS), then a new list for its fee
                    int tab = (int)v.aNumber[0];
                    ProtoShopList old = ShopList(p, tab);
                    if (old.feeRefresh < 0) return Refuse(reply, "This shop cannot be refreshed.");
                    if (p.gem < old.feeRefresh) return Refuse(reply, "Not enough gems.");
                    p.gem -= old.feeRefresh;
                    p.shopRefreshes++;
                    p.shops.Remove(tab);
                    reply.Add(Act(BemConstants.SYNC_MONEYS, Num(p.gem)));
                    reply.Add(Act(65, ShopList(p, tab)));
                    return true;
                case 62:   // SHOP_BUY_ITEM N[shopType, type, itemId, number]
                    return Buy(p, (int)v.aNumber[0], (int)v.aNumber[1], (int)v.aNumber[2], v.aNumber[3], reply);
                case 67:   // UNLOCK_CHARACTER N[heroId] / LIST_CHOSE_ITEM N[boxId] (a box the player holds)
                    int id = (int)v.aNumber[0];
                    if (Has(p.items, id) > 0 && id >= ItemConsumeModel.BOX_CLOTHING && id <= ItemConsumeModel.BOX_GIFT_MARRY)
                    {
                        reply.Add(Act(67, Num(BoxContent(id).ToArray())));
                        return true;
                    }
                    if (!db.dataHero.TryGetValue(id, out HeroModel hero) || p.heroes.ContainsKey(id) || hero.priceType == 0) return Refuse(reply, "This hero is not for sale.");
                    var got = new List<long>();
                    if (!Pay(p, hero.priceType, hero.price, got)) return Refuse(reply, "Not enough " + Currency(hero.priceType) + ".");
                    Give(p, RewardModel.HERO, id, 1, got);
                    reply.Add(Act(67, Num(got.ToArray())));
                    return true;
                case 77:   // SHOP_SELL_ITEM N[type, itemId, number] -> gold at the pay-off price of the item's rank
                    return Sell(p, (int)v.aNumber[0], (int)v.aNumber[1], v.aNumber[2], reply);
                case 72:   // THANH_TOAN_STATUS: [{N[gem]}, {N[money, pack values...]}]
                    var status = new ListCommonVector();
                    status.aVector.Add(Num(p.gem));
                    CommonVector packs = Num(0);
                    packs.aNumber.AddRange(PACK_GEMS);
                    status.aVector.Add(packs);
                    reply.Add(Act(72, status));
                    return true;
                case 78:   // MONTHLY_CARD_STATUS
                    reply.Add(Act(78, Cards(p)));
                    return true;
                case 79:   // MONTHLY_CARD_RECEIVED N[card]: today's gems
                    int card = (int)v.aNumber[0];
                    if (card < 0 || card > 1 || !CardOn(p, card)) return Refuse(reply, "You have no month card.");
                    if (p.cardTaken[card] == Today()) return Refuse(reply, "Today's reward is already taken.");
                    p.cardTaken[card] = Today();
                    p.gem += CARD_GEMS[card];
                    reply.Add(Act(79, Num(RewardModel.GEM, p.gem, CARD_GEMS[card])));
                    return true;
                case 74:   // THANH_TOAN_IAP N[pack] S[receipt]: a pack paid in the store
                    int pack = (int)v.aNumber[0];
                    if (pack < 0 || pack >= PACK_GEMS.Length || v.aString.Count == 0 || string.IsNullOrEmpty(v.aString[0]))
                        return Refuse(reply, "The payment could not be checked.");
                    if (pack >= 6) p.cardDay[pack - 6] = Today();
                    p.gem += PACK_GEMS[pack];
                    p.gemLoaded += PACK_GEMS[pack];
                    foreach (VIPBenefit b in db.dataVIPBenefit.Values)
                        if (p.gemLoaded >= b.gem && b.vip > p.vip) p.vip = b.vip;
                    reply.Add(Act(74, Num(p.gem, PACK_GEMS[pack])));
                    if (pack >= 6) reply.Add(Act(78, Cards(p)));
                    return true;
                case 73:   // THANH_TOAN_CARD S[type, code, serial]: no phone card can be checked here
                    return Refuse(reply, "The card could not be checked.");
                case 75:   // THANH_TOAN_HISTORY
                    reply.Add(Act(75, new ProtoListTopupHistory()));
                    return true;
                case 139:  // USER_AVATAR_STATUS: [id, priceType, price (0 owned)] each
                    CommonVector icons = Num();
                    foreach (UserAvatarModel a in db.dataAvatarHeroUser.Values)
                        icons.aNumber.AddRange(new long[] { a.idItem, IconPriceType(a.idItem), p.userAvatars.Contains(a.idItem) ? 0 : IconPrice(a.idItem) });
                    reply.Add(Act(139, icons));
                    return true;
                case 138:  // BUY_USER_AVATAR N[id]: bought if not owned, and put on
                    int icon = (int)v.aNumber[0];
                    if (!db.dataAvatarHeroUser.ContainsKey(icon)) return Refuse(reply, "No such avatar.");
                    int type = IconPriceType(icon);
                    if (!p.userAvatars.Contains(icon))
                    {
                        if (!Pay(p, type, IconPrice(icon), new List<long>())) return Refuse(reply, "Not enough " + Currency(type) + ".");
                        p.userAvatars.Add(icon);
                    }
                    p.avatar[PlayerAvatar.USER_AVATAR] = icon;
                    reply.Add(Act(138, Num(icon, type, type == RewardModel.GOLD ? p.gold : p.gem)));
                    return true;
                case 70:   // EXCHANGE_GEM_STATUS N[type] (N[7, gate]: a boss gate's fights) -> N[type, price, value, count left today]
                    int ex = (int)v.aNumber[0];
                    if (ExchangeValue(ex) < 0) return Refuse(reply, "This cannot be bought with gems.");
                    reply.Add(Act(70, Num(ex, EXCHANGE_PRICE, ExchangeValue(ex), ExchangesLeft(p, ex))));
                    return true;
                case 71:   // EXCHANGE_GEM N[type] -> N[0, gem, price, count left, RL...]
                    ex = (int)v.aNumber[0];
                    if (ExchangeValue(ex) < 0) return Refuse(reply, "This cannot be bought with gems.");
                    if (ExchangesLeft(p, ex) <= 0) return Refuse(reply, "No exchanges left today.");
                    if (p.gem < EXCHANGE_PRICE) return Refuse(reply, "Not enough gems.");
                    p.gem -= EXCHANGE_PRICE;
                    p.exchanges[ex]++;
                    CommonVector done = Num(0, p.gem, EXCHANGE_PRICE, ExchangesLeft(p, ex));
                    if (ex == (int)AddType.TYPE_GOLD) done.aNumber.AddRange(new[] { RewardModel.GOLD, p.gold += ExchangeValue(ex), ExchangeValue(ex) });
                    else if (ex == (int)AddType.TYPE_ATOMIC) done.aNumber.AddRange(new[] { RewardModel.ATOMIC, p.atomic += ExchangeValue(ex), ExchangeValue(ex) });
                    else if (ex == 7)
                    {
                        p.bossFights.Remove(2000 + (int)v.aNumber[1]);   // the super gate's fights of today
                        done.aNumber.AddRange(new long[] { RewardModel.NUMBER_ATK, v.aNumber[1], BOSS_FIGHTS, BOSS_FIGHTS });
                    }
                    else done.aNumber.AddRange(new long[] { RewardModel.NUMBER_ATK, HUNTING, ++p.actLeft[HUNTING], 1 });
                    reply.Add(Act(71, done));
                    return true;
            }
            return Equipment(p, service, v, reply);
        }

        // per card N[status, value, 0, bought, taken today]
        static ListCommonVector Cards(PlayerData p)
        {
            var cards = new ListCommonVector();
            for (int c = 0; c < 2; c++) cards.aVector.Add(Num(1, CARD_GEMS[c], 0, CardOn(p, c) ? 1 : 0, p.cardTaken[c] == Today() ? 1 : 0));
            return cards;
        }


        static int Today() => (int)(PlayerData.Now() / 86400);
        static bool CardOn(PlayerData p, int card) => p.cardDay[card] >= 0 && Today() - p.cardDay[card] < CARD_DAYS;
        static long Has(Dictionary<int, long> d, int id) => d.TryGetValue(id, out long n) ? n : 0;
        static string Currency(int priceType) => priceType == RewardModel.GOLD ? "gold" : priceType == RewardModel.GEM ? "gems"
            : priceType == RewardModel.BOSS ? "boss points" : priceType == RewardModel.MEDAL ? "medals" : "atomic";
        static int IconPriceType(int icon) => icon <= 3 ? RewardModel.GOLD : RewardModel.GEM;
        static long IconPrice(int icon) => icon <= 3 ? 500 * icon : 5 * icon;

        // gold 1, stamina 2 (always full here: not sold), atomic 3, a hunting attempt 4, a super boss gate's fights 7
        static long ExchangeValue(int type) => type == 1 ? 10000 : type == 3 ? 100 : type == 4 ? 1 : type == 7 ? BOSS_FIGHTS : -1;

        int ExchangesLeft(PlayerData p, int type)
        {
            if (p.exchangeDay != Today()) { p.exchangeDay = Today(); p.exchanges = new int[8]; }
            Activity(p, 0, null, null);   // today's attempts
            return EXCHANGES - p.exchanges[type];
        }

        // takes the price (false when there is too little), the new balance into the reward list
        static bool Pay(PlayerData p, int priceType, long cost, List<long> got)
        {
            if (priceType == RewardModel.GOLD && p.gold >= cost) got.AddRange(new[] { RewardModel.GOLD, p.gold -= cost, -cost });
            else if (priceType == RewardModel.GEM && p.gem >= cost) got.AddRange(new[] { RewardModel.GEM, p.gem -= cost, -cost });
            else if (priceType == RewardModel.ATOMIC && p.atomic >= cost) got.AddRange(new[] { RewardModel.ATOMIC, p.atomic -= cost, -cost });
            else return cost <= 0;
            return true;
        }

        // The tab's list, made again when it is 3 hours old. Prices: gold 200 x rank (bombs, gadgets, UFOs 1000 x rank), gems 10 x rank.
        ProtoShopList ShopList(PlayerData p, int tab)
        {
            if (p.shops.TryGetValue(tab, out ProtoShopList list) && PlayerData.Now() - p.shopTime[tab] < SHOP_TIME)
            {
                list.timeout = SHOP_TIME - (PlayerData.Now() - p.shopTime[tab]);
                return list;
            }
            list = new ProtoShopList { shopType = tab, timeout = SHOP_TIME, feeRefresh = tab == 200 ? SHOP_FEE : -1 };
            Action<int, int, int, long, int, long> add = (type, id, rank, number, priceType, price) =>
                list.aShop.Add(new ProtoShop { type = type, imageId = id, number = number, priceType = priceType, price = price * rank });
            if (tab == 3)
            {
                foreach (ItemConsumeModel m in db.dataItemConsume.Values)
                    if (m.idItem != ItemConsumeModel.GEM_OMEGA && m.idItem != ItemConsumeModel.BOX_GIFT_MARRY)
                        add(RewardModel.ITEM_CONSUME, m.idItem, m.rank, -1, m.idItem == ItemConsumeModel.CHANGE_NAME ? RewardModel.GEM : RewardModel.GOLD, m.idItem == ItemConsumeModel.CHANGE_NAME ? 5 : 200);
                foreach (BombModel m in db.dictBomb.Values) add(RewardModel.BOMB, m.idItem, m.rank, -1, RewardModel.GOLD, 1000);
                foreach (ItemGadgetModel m in db.dataItemGadget.Values) add(RewardModel.ITEM_GADGET, m.idItem, m.rank, -1, RewardModel.GOLD, 1000);
                foreach (UFOModel m in db.dictUfo.Values) add(RewardModel.UFO, m.idItem, m.rank, -1, RewardModel.GOLD, 1000);
            }
            if (tab == 204)
                foreach (AvatarModel m in db.dataSetAvatar.Values)
                {
                    add(RewardModel.AVATAR, m.idItem, m.rank, -1, RewardModel.GEM, 10);
                    add(RewardModel.AVATAR_FRAGMENT, m.idItem, m.rank, 100, RewardModel.GOLD, 20);
                }
            if (tab == 200)
            {
                // the lots of this refresh: pet fragments, pet food, stones and materials, a few of each
                var lots = new List<ProtoShop>();
                foreach (PetModel m in db.dataPet.Values) lots.Add(new ProtoShop { type = RewardModel.PET_FRAGMENT, imageId = m.idItem, number = 50, priceType = RewardModel.GOLD, price = 20 * m.rank });
                foreach (PetFoodModel m in db.dataPetFood.Values) lots.Add(new ProtoShop { type = RewardModel.PET_FOOD, imageId = m.idItem, number = 20, priceType = RewardModel.GOLD, price = 50 * m.rank });
                foreach (StoneModel m in db.dictStone.Values) lots.Add(new ProtoShop { type = RewardModel.STONE, imageId = m.idItem, number = 20, priceType = RewardModel.GOLD, price = 50 * m.rank });
                foreach (MaterialModel m in db.dictMaterial.Values) lots.Add(new ProtoShop { type = RewardModel.MATERIAL, imageId = m.idItem, number = 10, priceType = RewardModel.GOLD, price = 50 * m.rank });
                for (int i = 0; i < 8; i++) list.aShop.Add(lots[(i * 4 + p.shopRefreshes * 3) % lots.Count]);
            }
            if (tab == 203)
            {
                list.aShop.Add(new ProtoShop { type = RewardModel.ITEM_CONSUME, imageId = ItemConsumeModel.GEM_OMEGA, number = 5, vipRequired = 1, priceType = RewardModel.GEM, price = 5 });
                list.aShop.Add(new ProtoShop { type = RewardModel.PET, imageId = 3, number = 1, vipRequired = 2, priceType = RewardModel.GEM, price = 500 });
            }
            if (tab == 201) add(RewardModel.ITEM_CONSUME, ItemConsumeModel.EGG, 1, 5, RewardModel.BOSS, 50);
            if (tab == 202) add(RewardModel.ITEM_CONSUME, ItemConsumeModel.BOX_MYSTIQUE, 1, 5, RewardModel.MEDAL, 20);
            p.shops[tab] = list;
            p.shopTime[tab] = PlayerData.Now();
            return list;
        }

        bool Buy(PlayerData p, int tab, int type, int id, long n, List<Action> reply)
        {
            ProtoShop lot = p.shops.TryGetValue(tab, out ProtoShopList list) ? list.aShop.Find(s => s.type == type && s.imageId == id) : null;
            if (lot == null) return Refuse(reply, "The shop does not sell this.");
            if (n < 1 || lot.number >= 0 && lot.number < n) return Refuse(reply, "Out of stock.");
            if (p.vip < lot.vipRequired) return Refuse(reply, "Your VIP level is too low.");
            if (type == RewardModel.AVATAR && p.costumes.TryGetValue(id, out int[] c) && c[0] > 0 || type == RewardModel.UFO && p.ufos.ContainsKey(id))
                return Refuse(reply, "You have it already.");
            var got = new List<long>();
            if (!Pay(p, lot.priceType, lot.price * n, got)) return Refuse(reply, "Not enough " + Currency(lot.priceType) + ".");
            if (lot.number > 0) lot.number -= n;
            Give(p, type, id, n, got);
            reply.Add(Act(62, Num(got.ToArray())));
            return true;
        }

        bool Sell(PlayerData p, int type, int id, long n, List<Action> reply)
        {
            int rank = 0;
            long left = -1;
            if (type == RewardModel.BOMB && p.bombs.TryGetValue(id, out long[] b)) { rank = db.dictBomb[(int)b[0]].rank; left = 1; }
            else if (type == RewardModel.ITEM_GADGET && p.gadgets.TryGetValue(id, out long[] g)) { rank = db.dataItemGadget[(int)g[0]].rank; left = 1; }
            else if (Count(p, type, id) is long[] have) { rank = (int)have[1]; left = have[0]; }
            if (!db.dataPayOff.TryGetValue(type, out Dictionary<int, long> prices) || !prices.ContainsKey(rank)) return Refuse(reply, "This cannot be sold.");
            if (n < 1 || left < n) return Refuse(reply, "You do not have that many.");
            if (type == RewardModel.BOMB) p.bombs.Remove(id);
            else if (type == RewardModel.ITEM_GADGET) p.gadgets.Remove(id);
            else Give(p, type, id, -n, new List<long>());
            reply.Add(Act(77, Num(RewardModel.GOLD, p.gold += prices[rank] * n, prices[rank] * n)));
            return true;
        }

        // [count, rank] of a counted thing the player holds, or null
        long[] Count(PlayerData p, int type, int id)
        {
            if (type == RewardModel.ITEM_CONSUME && db.dataItemConsume.TryGetValue(id, out ItemConsumeModel i)) return new[] { Has(p.items, id), i.rank };
            if (type == RewardModel.MATERIAL && db.dictMaterial.TryGetValue(id, out MaterialModel m)) return new[] { Has(p.materials, id), m.rank };
            if (type == RewardModel.PET_FOOD && db.dataPetFood.TryGetValue(id, out PetFoodModel f)) return new[] { Has(p.petFood, id), f.rank };
            if (type == RewardModel.STONE && db.dictStone.TryGetValue(id, out StoneModel s)) return new[] { Has(p.stones, id), s.rank };
            if (type == RewardModel.PET_FRAGMENT && db.dataPet.TryGetValue(id, out PetModel e)) return new[] { p.pets.TryGetValue(id, out long[] pe) ? pe[3] : 0, e.rank };
            if (type == RewardModel.AVATAR_FRAGMENT && db.dataSetAvatar.TryGetValue(id, out AvatarModel a)) return new long[] { p.costumes.TryGetValue(id, out int[] c) ? c[1] : 0, a.rank };
            return null;
        }

        static void Add(Dictionary<int, long> d, int id, long n, int type, List<long> got)
        {
            d[id] = Has(d, id) + n;
            got.AddRange(new[] { type, id, d[id], n });
        }

        // n of a thing into the inventory (n < 0 takes), its reward entry (full form) into got
        void Give(PlayerData p, int type, int id, long n, List<long> got)
        {
            switch (type)
            {
                case RewardModel.ITEM_CONSUME: Add(p.items, id, n, type, got); break;
                case RewardModel.MATERIAL: Add(p.materials, id, n, type, got); break;
                case RewardModel.PET_FOOD: Add(p.petFood, id, n, type, got); break;
                case RewardModel.STONE: Add(p.stones, id, n, type, got); break;
                case RewardModel.PET_FRAGMENT:
                    if (!p.pets.ContainsKey(id)) p.pets[id] = new long[] { 0, 0, 1, 0, 0 };
                    got.AddRange(new[] { type, id, p.pets[id][3] += n, n });
                    break;
                case RewardModel.AVATAR_FRAGMENT:
                    if (!p.costumes.ContainsKey(id)) p.costumes[id] = new[] { 0, 0 };
                    got.AddRange(new[] { type, id, p.costumes[id][1] += (int)n, n });
                    break;
                case RewardModel.AVATAR:
                    if (!p.costumes.ContainsKey(id)) p.costumes[id] = new[] { 0, 0 };
                    p.costumes[id][0] = Math.Max(1, p.costumes[id][0]);
                    got.AddRange(new long[] { type, id, p.costumes[id][0] });
                    break;
                case RewardModel.PET:
                    if (!p.pets.ContainsKey(id) || p.pets[id][1] == 0) p.pets[id] = new long[] { 0, 1, 0, p.pets.ContainsKey(id) ? p.pets[id][3] : 0, 0 };
                    got.AddRange(new[] { type, id, p.pets[id][1], p.pets[id][2] });
                    break;
                case RewardModel.HERO:
                    p.heroes[id] = new long[] { 0, 1 };
                    got.AddRange(new long[] { type, id });
                    Give(p, RewardModel.AVATAR, db.dataHero[id].avatarIdDef, 1, got);
                    break;
                case RewardModel.UFO:   // the client's reward list ends at a UFO; 148 lists it
                    p.ufos[id] = new long[] { db.dictUfo[id].atk, db.dictUfo[id].hp };
                    got.AddRange(new long[] { type, id });
                    break;
                case RewardModel.BOMB:
                case RewardModel.ITEM_GADGET:
                    for (int i = 0; i < n; i++)
                    {
                        (type == RewardModel.BOMB ? p.bombs : p.gadgets)[++p.lastInstance] = new long[] { id, 1 };
                        got.AddRange(new long[] { type, p.lastInstance, id, 1 });
                    }
                    break;
            }
        }

        // what a box may give, one to choose (preview form)
        List<long> BoxContent(int box)
        {
            var list = new List<long>();
            // the kind PopupChooseGift shows for each box: costume fragments, bombs (level 1), costumes (level 1), items
            if (box == ItemConsumeModel.BOX_CLOTHING)
                foreach (AvatarModel m in db.dataSetAvatar.Values) list.AddRange(new long[] { RewardModel.AVATAR_FRAGMENT, m.idItem, 20 });
            else if (box == ItemConsumeModel.BOX_BOMB)
                foreach (BombModel m in db.dictBomb.Values) list.AddRange(new long[] { RewardModel.BOMB, m.idItem, 1 });
            else if (box == ItemConsumeModel.BOX_GIFT_MARRY)
                foreach (AvatarModel m in db.dataSetAvatar.Values) list.AddRange(new long[] { RewardModel.AVATAR, m.idItem, 1 });
            else
                foreach (int id in new[] { ItemConsumeModel.GEM_OMEGA, ItemConsumeModel.LUCKY_STONE, ItemConsumeModel.KEY_GOLD })
                    list.AddRange(new long[] { RewardModel.ITEM_CONSUME, id, 3 });
            return list;
        }
    }
}
