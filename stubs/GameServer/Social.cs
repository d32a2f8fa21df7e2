// Part of the plain stand-in for the game's servers, not the real server: support and clan chat, friends' gifts, marriage, reports, Facebook invites.
using System;
using System.Collections.Generic;
using com.proto;
using Action = com.proto.Action;

namespace GameServer
{
    // The stand-in's own rules (the code fixes only the 20000 points to marry): gift G costs 100*G gold a piece and adds
    // 2000*G intimacy points for both friends; ring R costs 10*R gems, paid when proposing and given back when refused;
    // Facebook invite reward R opens at 5*R friends invited and gives 10*R gems.
    public partial class SocketServer
    {
        public const int GIFT_GOLD = 100, GIFT_POINT = 2000, RING_GEM = 10, MARRY_POINT = 20000, ADMIN_ID = 1, FB_INVITES = 5, FB_GEM = 10;
        readonly List<string> reports = new List<string>();   // 127, listed by the admin command "reports"

        bool Social(PlayerData p, int service, CommonVector v, List<Action> reply)
        {
            PlayerData f;
            switch (service)
            {
                case 125:  // CHAT_ADMIN_LIST: the player's lines and the admin's answers (userId 1), oldest first
                    var list = new ProtoListChat();
                    list.aChat.AddRange(p.support);
                    reply.Add(Act(125, list));
                    return true;
                case 126:  // CHAT_ADMIN S[msg] (the client shows its own line)
                    if (v.aString.Count > 0 && v.aString[0].Trim() != "") p.support.Add(Line(p.id, p.name, 0, 2, v.aString[0]));
                    reply.Add(Act(126));
                    return true;
                case 85:   // DELETE_FRIEND N[userId]: gone from both lists, with the points between them
                    int gone = (int)v.aNumber[0];
                    p.friends.Remove(gone);
                    p.intimacy.Remove(gone);
                    if (players.TryGetValue(gone, out f))
                    {
                        f.friends.Remove(p.id);
                        f.intimacy.Remove(p.id);
                        Push(f, Act(84, Friends(f)));
                    }
                    reply.Add(Act(84, Friends(p)));
                    reply.Add(Act(85));
                    return true;
                case 98:   // GIVE_A_GIFT N[friendId, giftId, count] -> N[intimacy, gold]
                    long count = v.aNumber[2], cost = GIFT_GOLD * v.aNumber[1] * count;
                    string why = !IsFriend(p, (int)v.aNumber[0], out f) ? "You can only give gifts to a friend."
                        : v.aNumber[1] < 1 || count < 1 ? "Choose a gift and how many."
                        : p.gold < cost ? "Not enough gold: the gifts cost " + cost + "." : null;
                    if (why != null)
                    {
                        reply.Add(Act(BemConstants.SLIDE_MSG, Text(why)));
                        return true;
                    }
                    p.gold -= cost;
                    long points = Points(p, f.id) + GIFT_POINT * v.aNumber[1] * count;
                    p.intimacy[f.id] = f.intimacy[p.id] = points;
                    Push(f, Act(84, Friends(f)));
                    reply.Add(Act(84, Friends(p)));
                    reply.Add(Act(98, Num(points, p.gold)));
                    return true;
                case 184:  // REQUEST_MARRY N[friendId, ringId] S[msg] -> 184 N[gems left]; to the friend 184 N[id, gems] S[name, msg]
                    long gems = RING_GEM * v.aNumber[1];
                    why = !IsFriend(p, (int)v.aNumber[0], out f) ? "You can only propose to a friend."
                        : Points(p, f.id) < MARRY_POINT ? "You need " + MARRY_POINT + " intimacy points to marry."
                        : p.partner != 0 || f.partner != 0 ? "One of you is married already."
                        : f.lobby == null ? f.name + " is not online."
                        : f.proposal != null ? f.name + " is answering another proposal."
                        : v.aNumber[1] < 1 || p.gem < gems ? "Not enough gems for this ring." : null;
                    if (why != null)
                    {
                        reply.Add(Act(BemConstants.SLIDE_MSG, Text(why)));
                        return true;
                    }
                    p.gem -= gems;
                    f.proposal = new[] { p.id, gems };
                    Push(f, Act(184, new CommonVector { aNumber = { p.id, gems }, aString = { p.name, v.aString.Count > 0 ? v.aString[0] : "" } }));
                    reply.Add(Act(184, Num(p.gem)));
                    return true;
                case 119:  // ACCEPT_MARRY N[status 1 yes, proposerId, gems]: the proposal kept here is what counts
                    if (p.proposal == null || p.proposal[0] != v.aNumber[1] || !players.TryGetValue((int)p.proposal[0], out f))
                    {
                        reply.Add(Act(119));
                        return true;
                    }
                    if (v.aNumber[0] == 1 && p.partner == 0 && f.partner == 0 && p.friends.Contains(f.id))
                    {
                        p.partner = f.id;
                        f.partner = p.id;
                    }
                    else
                    {
                        f.gem += p.proposal[1];
                        Push(f, Act(BemConstants.SLIDE_MSG, Text(p.name + " did not accept your proposal.")));
                    }
                    p.proposal = null;
                    Push(f, Act(84, Friends(f)), Act(119));
                    reply.Add(Act(84, Friends(p)));
                    reply.Add(Act(119));
                    return true;
                case 99:   // DIVORCE N[partnerId]
                    if (p.partner == v.aNumber[0] && players.TryGetValue(p.partner, out f))
                    {
                        p.partner = f.partner = 0;
                        Push(f, Act(84, Friends(f)), Act(99));
                    }
                    reply.Add(Act(84, Friends(p)));
                    reply.Add(Act(99));
                    return true;
                case 92:   // FRIEND_FB S[Facebook ids]: the players signed in with one of them
                    var fb = new ProtoListUser();
                    foreach (PlayerData o in players.Values)
                        if (o != p && o.account.facebookId != "" && v.aString.Contains(o.account.facebookId)) fb.aUser.Add(o.ToUser(false));
                    reply.Add(Act(92, fb));
                    return true;
                case 243:  // INVITE_FB S[Facebook ids], each counted once; then the status
                    foreach (string id in v.aString)
                        if (!p.fbInvited.Contains(id)) p.fbInvited.Add(id);
                    goto case 242;
                case 244:  // RECEIVE_REWARD_INVITE N[reward R]: open at FB_INVITES*R invites, taken once, FB_GEM*R gems
                    int r = (int)v.aNumber[0];
                    if (r < 1 || r > 30 || (p.fbRewards & (1 << r)) != 0 || p.fbInvited.Count < FB_INVITES * r)
                        reply.Add(Act(BemConstants.SLIDE_MSG, Text("This reward is not open.")));
                    else
                    {
                        p.fbRewards |= 1 << r;
                        p.gem += FB_GEM * r;
                    }
                    goto case 242;
                case 242:  // STATUS_INVITE_FB -> N[friends invited, rewards taken (bit R)]
                    reply.Add(Act(242, Num(p.fbInvited.Count, p.fbRewards)));
                    return true;
                case 127:  // USER_REPORT N[userId, reason] S[feedback]
                    reports.Add(p.name + " reported " + (players.TryGetValue((int)v.aNumber[0], out f) ? f.name : "#" + v.aNumber[0])
                        + ", reason " + v.aNumber[1] + (v.aString.Count > 0 && v.aString[0] != "" ? ": " + v.aString[0] : ""));
                    reply.Add(Act(127));
                    return true;
            }
            return false;
        }

        // a line at least a second after the last one: the client asks for the lines after the newest time it has
        static void Append(List<ProtoChat> lines, ProtoChat line)
        {
            if (lines.Count > 0) line.time = Math.Max(line.time, lines[lines.Count - 1].time + 1);
            lines.Add(line);
        }

        static long Points(PlayerData p, int id) => p.intimacy.TryGetValue(id, out long n) ? n : 0;

        bool IsFriend(PlayerData p, int id, out PlayerData f) => players.TryGetValue(id, out f) && p.friends.Contains(id);

        ProtoChat Line(long userId, string name, int avatar, int channel, string message) =>
            new ProtoChat { msgId = ++chatId, userId = userId, name = name, avatar = "" + avatar, channel = channel, message = message, time = PlayerData.Now() };

        // 84: the friends, each with infor[10..12] = intimacy with p, 1 if married to p, the friend's partner
        ProtoListUser Friends(PlayerData p)
        {
            ProtoListUser list = Users(p.friends);
            foreach (ProtoUser u in list.aUser)
                u.infor.AddRange(new long[] { Points(p, (int)u.id), p.partner == u.id ? 1 : 0, players[(int)u.id].partner });
            return list;
        }

        // admin console: "answer NAME|TEXT" (an admin line in the player's support chat), "give NAME|ITEM|COUNT"
        // (consumables, seen at the player's next inventory list), "reports"
        string SocialCommand(string cmd, string arg)
        {
            if (cmd == "reports") return reports.Count + " reports" + (reports.Count > 0 ? ":\n" + string.Join("\n", reports) : "");
            string[] a = arg.Split('|');
            foreach (PlayerData p in players.Values)
                if (p.name == a[0] || p.account.username == a[0])
                {
                    if (cmd == "answer")
                    {
                        p.support.Add(Line(ADMIN_ID, "Admin", 0, 2, a.Length > 1 ? a[1] : ""));
                        return "answered";
                    }
                    if (cmd == "boss") return BossCommand(p, a);
                    if (a.Length < 3 || !int.TryParse(a[1], out int item) || !long.TryParse(a[2], out long n) || !db.dataItemConsume.ContainsKey(item))
                        return "give NAME|ITEM|COUNT (an item id of the itemConsume table)";
                    p.items[item] = (p.items.TryGetValue(item, out long had) ? had : 0) + n;
                    return "given";
                }
            return "no such player";
        }
    }
}
