// Part of the plain stand-in for the game's servers, not the real server: one account's game state, in memory only.
using System;
using System.Collections.Generic;
using com.proto;

namespace GameServer
{
    public class PlayerData
    {
        public const int STAMINA = 30;   // full and never spent: nothing here costs stamina
        public static readonly long[] GIFT_WAIT = { 0, 600, 1800 };   // active gifts of a day: wait after the day's first look / the last gift
        public static readonly long[] GIFT_GOLD = { 500, 1000, 2000 };

        public readonly Account account;
        public string name;
        public int level = 1, rank = 1;
        public long exp, gold = 2000, gem = 20, trophy;
        public int[] avatar = new int[PlayerAvatar.SIZE];
        public int wins, losses, streak;
        public string language = "vi";
        public long lastOnline = Now();
        // inventory (ids from DatabaseModel); battle items come only from boss map awards
        public Dictionary<int, long[]> heroes = new Dictionary<int, long[]>();     // hero id -> [exp, level]
        public Dictionary<int, int[]> costumes = new Dictionary<int, int[]>();     // costume id -> [level, fragments]
        public Dictionary<int, long> materials = new Dictionary<int, long>();      // material id -> count
        public List<int> friends = new List<int>(), requests = new List<int>();
        public int lockFriend;                 // 1: friend requests refused (91)
        public int giftIndex, giftDay;
        public long giftBase = Now();
        public int actDay;
        public int[] actLeft = new int[4];    // activity attempts left today, by action id (1 hunting, 2 world boss, 3 material)
        public long[] actWait = new long[4];  // time the next attempt may start
        public long bossDamage;               // best damage on the world boss
        // missions, events, gift codes, sign-in, lucky spin and mail (Events.cs)
        public List<int> missionsTaken = new List<int>();
        public List<int> eventsTaken = new List<int>();        // event id * 100 + goal
        public List<string> codesUsed = new List<string>();
        public int signDay, signDays, spinDay, spins, stars;
        public List<CommonVector> mails = new List<CommonVector>
        {
            new CommonVector { aNumber = { 1, 0, RewardModel.GOLD, 1000 }, aString = { "Welcome!", "Thank you for playing. Here is some gold to start with." } }
        };
        // chat and friends (world chat spends a loudspeaker of items): the support chat, intimacy with each friend
        // (kept alike on both sides), the partner (0 single), a proposal received [from, gems], the Facebook friends
        // invited and the invite rewards taken (bit R)
        public List<ProtoChat> support = new List<ProtoChat>();
        public Dictionary<int, long> intimacy = new Dictionary<int, long>();
        public int partner;
        public long[] proposal;
        public List<string> fbInvited = new List<string>();
        public int fbRewards;
        // clans and the clan war (Clans.cs)
        public Clan clan;                     // null: no clan
        public int clanPos;                   // CLAN_POSITION
        public List<int> clanInvites = new List<int>();   // clans that invited the player
        public long musterDay, medal, dedication;          // day of the last check-in, medals and dedication it gave
        public int musters;
        public int warRoom;                   // clan-war gate joined (0 none)
        public long warScore;
        public int warStreak, warCamps;
        public bool warSearching;
        // shop, store, inventory and equipment
        public Dictionary<int, long> items = new Dictionary<int, long>();          // consumable id -> count
        public Dictionary<int, long> petFood = new Dictionary<int, long>(), stones = new Dictionary<int, long>();
        public Dictionary<int, long[]> bombs = new Dictionary<int, long[]>();      // instance id -> [bomb id, level]
        public Dictionary<int, long[]> gadgets = new Dictionary<int, long[]>();    // instance id -> [gadget id, level]
        public Dictionary<int, long[]> pets = new Dictionary<int, long[]>();       // pet id -> [exp, level (0 not owned), star, fragments, petLv]
        public Dictionary<int, long[]> ufos = new Dictionary<int, long[]>();       // owned UFO id -> [atk, hp]
        public List<int> userAvatars = new List<int> { 1 };                        // profile avatars owned
        public Dictionary<int, ProtoShopList> shops = new Dictionary<int, ProtoShopList>();   // shop tab -> its list
        public Dictionary<int, long> shopTime = new Dictionary<int, long>();       // shop tab -> time its list was made
        public int shopRefreshes, lastInstance;
        public long vip, gemLoaded, atomic;   // VIP level, gems ever bought, atomic (material currency)
        public int[] cardDay = { -1, -1 }, cardTaken = { -1, -1 };               // month card (0) / VIP card (1): day bought, day taken
        public int exchangeDay;
        public int[] exchanges = new int[8];   // gem exchanges used today, by type
        // boss rooms, battle items and the battle log (Boss.cs)
        public Dictionary<int, int> bossStars = new Dictionary<int, int>();   // mode * 1000 + gate id -> best stars
        public Dictionary<int, int> bossFights = new Dictionary<int, int>();  // mode * 1000 + gate id -> fights today (day bossDay)
        public int bossDay = (int)(Now() / 86400);   // the day bossFights counts
        public Dictionary<int, int> bossAward = new Dictionary<int, int>();   // mode * 1000 + map -> award taken (1 cleared, 2 all stars)
        public int supportUsed;                // boss supports used (invitations into a boss room)
        public long supportWait;               // time the next support may be used
        public List<int> battleItems = new List<int>();                       // the items chosen for the next battle (68)
        public List<ProtoEndgame> history = new List<ProtoEndgame>();         // the last matches, oldest first

        public Conn lobby;     // the logged-in lobby connection (null = offline)
        public Team team;      // room or search
        public Match match;    // battle being played

        public PlayerData(Account account)
        {
            this.account = account;
            name = account.username;
            avatar[PlayerAvatar.USER_AVATAR] = 1;
            avatar[PlayerAvatar.BOMB_IMAGE] = 1;
        }

        public int id => account.userId;

        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        // seconds until the next active gift of today (0 ready, -1 none left today)
        public long GiftRemain()
        {
            int today = (int)(Now() / 86400);
            if (giftDay != today) { giftDay = today; giftIndex = 0; giftBase = Now(); }
            if (giftIndex >= GIFT_WAIT.Length) return -1;
            return Math.Max(0, giftBase + GIFT_WAIT[giftIndex] - Now());
        }

        // exp is the progress inside the level (shown as exp / ExpUserUpLevel(level + 1))
        public void AddExp(long gained)
        {
            exp += gained;
            while (level < BombConstant.LEVEL_USER_MAX && exp >= BombConstant.ExpUserUpLevel(level + 1))
                exp -= BombConstant.ExpUserUpLevel(++level);
        }

        // the highest rank whose trophy threshold is reached
        public void UpdateRank(DatabaseModel db)
        {
            long at = -1;
            foreach (RankModel r in db.dataRank.Values)
                if (trophy >= r.trophy && r.trophy > at) { at = r.trophy; rank = r.id; }
        }

        // seconds until the next clan check-in (a check-in a day, UTC)
        public long MusterWait() => musterDay == Now() / 86400 ? 86400 - Now() % 86400 : 0;

        // the profile as ProtoUser (reply 50 for the player, 121/34/37/83/84 for others; infor as NET decided:
        // VIP, gold, win streak, clan id, clan position, stamina, max, countdown, atomic, GemLoaded)
        public ProtoUser ToUser(bool self)
        {
            var u = new ProtoUser
            {
                id = id, name = name, username = account.username, lvl = level, exp = exp, gem = self ? gem : 0,
                trophy = trophy, rank = rank, clanName = clan == null ? "" : clan.name, online = lobby != null ? 1 : Math.Max(2, Now() - lastOnline)
            };
            u.avatar.AddRange(avatar);
            u.winRate.AddRange(new[] { wins, losses });
            u.infor.AddRange(new long[] { vip, self ? gold : 0, streak, clan == null ? 0 : clan.id, clanPos, STAMINA, STAMINA, 0, self ? atomic : 0, self ? gemLoaded : 0 });
            return u;
        }

        // ProtoStorage (reply 63; record layouts of GameSelectScene)
        public ProtoStorage ToStorage()
        {
            var s = new ProtoStorage();
            foreach (var h in heroes) s.hero.aNumber.AddRange(new[] { h.Key, h.Value[0], h.Value[1] });
            foreach (var c in costumes) s.avatar.aNumber.AddRange(new long[] { c.Key, c.Value[0], c.Value[1] });
            foreach (var m in materials) s.material.aNumber.AddRange(new[] { m.Key, m.Value });
            foreach (var b in bombs) s.bomb.aNumber.AddRange(new[] { b.Key, b.Value[0], b.Value[1] });
            foreach (var g in gadgets) s.accessories.aNumber.AddRange(new[] { g.Key, g.Value[0], g.Value[1] });
            foreach (var e in pets) s.pet.aNumber.AddRange(new[] { e.Key, e.Value[0], e.Value[1], e.Value[2], e.Value[3], e.Value[4] });
            foreach (var i in items) s.item.aNumber.AddRange(new[] { i.Key, i.Value });
            foreach (var f in petFood) s.petFood.aNumber.AddRange(new[] { f.Key, f.Value });
            foreach (var t in stones) s.stoneUfo.aNumber.AddRange(new[] { t.Key, t.Value });
            return s;
        }
    }
}
