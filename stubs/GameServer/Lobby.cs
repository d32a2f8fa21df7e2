// Part of the plain stand-in for the game's servers, not the real server: the lobby services (login, profile, inventory, shop list, gifts, chat, friends).
using System;
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    public partial class SocketServer
    {
        readonly List<ProtoChat> worldChat = new List<ProtoChat>();   // oldest first
        int chatId;

        bool Lobby(Conn c, PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            switch (service)
            {
                case 50:   // LOGIN_SESSION S[session, username, version, os, cp, device, udid, language] N[isForeign, serverId]
                    if (p.lobby != null && p.lobby != c)
                    {
                        // the other connection is told and let go, not closed
                        p.lobby.Send(Act(BemConstants.DUPLICATE_LOGIN, Num(p.id)),
                            Act(BemConstants.LOG_OUT, Text("Your account has logged in on another device.")));
                        p.lobby.player = null;
                    }
                    p.lobby = c;
                    c.player = p;
                    if (v.aString.Count > 7) p.language = v.aString[7];
                    reply.Add(Act(78, informs));   // read by LoginScene, so before 50 (which leaves it)
                    reply.Add(Act(50, p.ToUser(true)));
                    // a battle whose battle connection dropped still runs: offered back (46 N[match type] S[question])
                    if (p.match != null && matches.Contains(p.match) && !p.match.conns.ContainsKey(p.id))
                        reply.Add(Act(BemConstants.REJOIN_OUT_GAME, new CommonVector { aNumber = { p.match.type }, aString = { "Your battle is still going on. Go back into it?" } }));
                    return true;
                case 46:   // REJOIN_OUT_GAME N[1 back in, 0 no]: 48 + 27 again (the battle connection binds with 28), or let go of the match
                    Match left = p.match != null && matches.Contains(p.match) ? p.match : null;
                    if (left != null && v.aNumber.Count > 0 && v.aNumber[0] == 1)
                    {
                        reply.AddRange(Entry(left));
                        return true;
                    }
                    if (left != null) left.players.Remove(p);   // End neither lists nor rewards them
                    p.match = null;
                    reply.Add(left == null ? Act(BemConstants.SLIDE_MSG, Text("That battle is over.")) : Act(46));
                    return true;
                case 57:   // SELECT_FIRST_CHARACTER N[heroId] S[name]
                    int hero = v.aNumber.Count > 0 ? (int)v.aNumber[0] : 0;
                    if (p.avatar[PlayerAvatar.CHARACTER] == 0 && db.dataHero.TryGetValue(hero, out HeroModel h))
                    {
                        string name = v.aString.Count > 0 ? v.aString[0].Trim() : "";
                        if (name != "") p.name = name;
                        p.avatar[PlayerAvatar.CHARACTER] = hero;
                        p.avatar[PlayerAvatar.AVATAR] = h.avatarIdDef;
                        p.heroes[hero] = new long[] { 0, 1 };
                        p.costumes[h.avatarIdDef] = new[] { 1, 0 };
                    }
                    CommonVector first = Num();
                    foreach (int a in p.avatar) first.aNumber.Add(a);
                    first.aString.Add(p.name);
                    reply.Add(Act(57, first));
                    return true;
                case 56:   // LOG_OUT: Game logs out at once on the reply without a message
                    Offline(p);
                    reply.Add(Act(56));
                    return true;
                case 63:
                    reply.Add(Act(63, p.ToStorage()));
                    return true;
                case 64:   // SHOP_LIST N[shopType]: the hero shop (RewardModel.SHOP_TYPE_HERO) lists every hero of the catalogue
                    var shop = new ProtoShopList { shopType = (int)v.aNumber[0], timeout = 10800, feeRefresh = -1 };
                    if (shop.shopType == RewardModel.SHOP_TYPE_HERO)
                        foreach (HeroModel m in db.dataHero.Values)
                            shop.aShop.Add(new ProtoShop { imageId = m.idItem, type = RewardModel.HERO, number = p.heroes.ContainsKey(m.idItem) ? 0 : 1, price = m.price, priceType = m.priceType });
                    if (shop.shopType != RewardModel.SHOP_TYPE_HERO) shop = ShopList(p, shop.shopType);   // the other tabs (Shop.cs)
                    reply.Add(Act(64, shop));
                    return true;
                case 115:  // ACTIVE_GIFT_STATUS: seconds to the next gift of today (0 ready, -1 none)
                    reply.Add(Act(115, Num(p.GiftRemain())));
                    return true;
                case 116:  // ACTIVE_GIFT_GET: the gift if it is ready (reward list, full form), then the new status
                    CommonVector got = Num();
                    if (p.GiftRemain() == 0)
                    {
                        long gold = PlayerData.GIFT_GOLD[p.giftIndex];
                        p.gold += gold;
                        p.giftIndex++;
                        p.giftBase = PlayerData.Now();
                        got.aNumber.AddRange(new[] { RewardModel.GOLD, p.gold, gold });
                    }
                    reply.Add(Act(116, got));
                    reply.Add(Act(115, Num(p.GiftRemain())));
                    return true;
                case 93:   // WORLD_CHAT_DATA N[lastRqTime]: newer messages, newest first
                    reply.Add(Act(93, WorldChat(v.aNumber.Count > 0 ? v.aNumber[0] : 0)));
                    return true;
                case 94:   // WORLD_CHAT N[lastRqTime] S[msg]: spends a LOA (the client takes one off itself on 94); without one, 93
                    p.items.TryGetValue(ItemConsumeModel.LOA, out long loa);
                    if (loa <= 0)
                    {
                        reply.Add(Act(BemConstants.SLIDE_MSG, Text("You need a Loudspeaker to chat in the world channel.")));
                        reply.Add(Act(93, WorldChat(v.aNumber.Count > 0 ? v.aNumber[0] : 0)));
                        return true;
                    }
                    if (v.aString.Count > 0 && v.aString[0].Trim() != "")
                    {
                        p.items[ItemConsumeModel.LOA] = loa - 1;
                        Append(worldChat, Line(p.id, p.name, p.avatar[PlayerAvatar.USER_AVATAR], 0, v.aString[0]));
                        if (worldChat.Count > 100) worldChat.RemoveAt(0);
                    }
                    reply.Add(Act(94, WorldChat(v.aNumber.Count > 0 ? v.aNumber[0] : 0)));
                    return true;
                case 96:   // HOME_CHAT_HISTORY: the latest world lines (channel 0), newest first
                    var home = new ProtoListChat();
                    for (int i = worldChat.Count - 1; i >= 0 && home.aChat.Count < 10; i--) home.aChat.Add(worldChat[i]);
                    reply.Add(Act(96, home));
                    return true;
                case 121:  // HISTORY_INFO N[userId]
                    int uid = v.aNumber.Count > 0 ? (int)v.aNumber[0] : p.id;
                    reply.Add(Act(121, players.TryGetValue(uid, out PlayerData other) ? other.ToUser(other == p)
                        : new PlayerData(new Account { userId = uid }).ToUser(false)));   // no such player: a blank profile
                    return true;
                case 84:   // FRIENDS_USER / 95 LIST_REQUEST_ADD_FRIEND: ProtoListUser
                case 95:
                    reply.Add(Act(service, service == 84 ? Friends(p) : Users(p.requests)));
                    return true;
                case 83:   // FIND_FRIENDS S[name] or N[userId]
                    var found = new ProtoListUser();
                    foreach (PlayerData o in players.Values)
                        if (o != p && found.aUser.Count < 20 && (v.aNumber.Count > 0 ? o.id == v.aNumber[0]
                                : v.aString.Count > 0 && o.name.Contains(v.aString[0], StringComparison.OrdinalIgnoreCase)))
                            found.aUser.Add(o.ToUser(false));
                    reply.Add(Act(83, found));
                    return true;
                case 81:   // REQUEST_ADD_FRIENDS S[name] N[userId]
                    if (players.TryGetValue((int)v.aNumber[0], out PlayerData to) && to != p && to.lockFriend == 0 && !to.friends.Contains(p.id) && !to.requests.Contains(p.id))
                    {
                        to.requests.Add(p.id);
                        Push(to, Act(95, Users(to.requests)));
                    }
                    reply.Add(Act(81));
                    return true;
                case 82:   // ACCEPT_FRIENDS S[name] N[userId, status 1 accept]
                    int from = (int)v.aNumber[0];
                    if (p.requests.Remove(from) && v.aNumber.Count > 1 && v.aNumber[1] == 1 && players.TryGetValue(from, out PlayerData asker))
                    {
                        p.friends.Add(from);
                        asker.friends.Add(p.id);
                        Push(asker, Act(88), Act(84, Friends(asker)));   // RECEIVE_ACCEPT_FRIEND, the new list
                    }
                    reply.Add(Act(84, Friends(p)));
                    reply.Add(Act(95, Users(p.requests)));
                    reply.Add(Act(82));
                    return true;
                case 91:   // LOCK_ADD_FRIEND: toggles -> N[flag]
                    p.lockFriend = 1 - p.lockFriend;
                    reply.Add(Act(91, Num(p.lockFriend)));
                    return true;
                case BemConstants.PING_IDLE:   // keep-alive of an idle lobby connection: taken, no reply
                    return true;
                case 509:  // LANGUAGE_IN_GAME S[lang]
                    if (v.aString.Count > 0) p.language = v.aString[0];
                    reply.Add(Act(509));
                    return true;
            }
            return false;
        }

        ProtoListChat WorldChat(long after) => Newer(worldChat, after);

        // the lines after that time, newest first
        static ProtoListChat Newer(List<ProtoChat> lines, long after)
        {
            var list = new ProtoListChat();
            for (int i = lines.Count - 1; i >= 0 && lines[i].time > after; i--) list.aChat.Add(lines[i]);
            return list;
        }

        ProtoListUser Users(List<int> ids)
        {
            var list = new ProtoListUser();
            foreach (int id in ids)
                if (players.TryGetValue(id, out PlayerData o)) list.aUser.Add(o.ToUser(false));
            return list;
        }
    }
}
