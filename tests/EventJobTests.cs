// The jobs of activities, events, gifts, mail and rankings (J88-J93, J95-J105) through the game's own scenes and
// popups, against the stand-in server run in-process.
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the activity, event, gift, mail, ranking and boss-raid jobs through the client's scenes
/// and popups, first putting the server record (Me) into a chosen state such as gems, cooldowns,
/// exp or trophies. Gold and Gem read the client's balances, Rewards counts reward popups on
/// screen, and Settle lets pending replies land before an assert that nothing changed. Activities
/// logs a new player in and opens the hub, and several tests then pick a card by its action
/// constant. Once-only rules are tested by repeating an action and checking that the balance stays
/// where the first action left it.
/// </summary>
public class EventJobTests : ClientTests
{
    public EventJobTests(LobbyServer fixture) : base(fixture) { }

    GameServer.PlayerData Me => server.socket.Find(UserModel.getInstance().userId);
    static long Gold => UserModel.getInstance().getGold();
    static long Gem => UserModel.getInstance().getGem();
    static int Rewards => Object.FindObjectsOfType<popup_show_gift>().Length;
    /// <summary>
    /// The condition never holds, so this always waits the whole second.
    /// </summary>
    static void Settle() => Engine.WaitUntil(() => false, 1f);   // replies in flight arrive

    GroupItemActionController Activities(string name)
    {
        // Each call logs in a new unique player, so no test shares server state with another.
        Home(Unique(name)).ActionBtnClick();
        Until(() => Find<GroupItemActionController>() != null, "activities");
        return Find<GroupItemActionController>();
    }

    [Fact]
    public void J88_ActivitiesHubShowsTheCards()
    {
        GroupItemActionController hub = Activities("Hub");
        // This order is what WarMap in the clan tests relies on when it opens listItem[3].
        Assert.Equal(new[] { "Disan", "Bossthegioi", "TinhthachTitle", "Clanchien" }, hub.listItem.Select(i => i.Title.text));
        Find<ActionSceneController>().close();
        Until(() => Scene == "GameSelectScene", "home again");
    }

    [Fact]
    public void J89_HuntingGates_LockedAboveTheLevel()
    {
        Activities("Hun").ItemClick(ActionSceneController.ACTION_HUNTING);
        // Five hunting gates, with five attacks on the client model.
        Until(() => Object.FindObjectsOfType<GateHuntingController>().Length == 5, "gates");
        Assert.Equal(5, UserModel.getInstance().actionSceneModel.actionGoldHunting.timesAttack);
        GateHuntingController gate2 = Object.FindObjectsOfType<GateHuntingController>().First(g => g.level_txt.text == "2");
        Assert.EndsWith("6", gate2.level_Required_txt.text);   // gate 2 needs level 6
    }

    [Fact]
    public void J90_MaterialGates()
    {
        Activities("Mat").ItemClick(ActionSceneController.ACTION_MATERIAL);
        Until(() => Object.FindObjectsOfType<GateMaterialController>().Length == 5, "gates");
        Assert.Equal(5, Object.FindObjectsOfType<ItemRankMaterialAction>().Length);
    }

    [Fact]
    public void J91_WorldBossRanksTheBestDamage()
    {
        string other = Unique("Rex");
        Player(other);
        // The other player's boss damage is set on the server before the popup opens, so the
        // ranking has to show 777.
        server.socket.Find(server.accounts.ByName(other).userId).bossDamage = 777;
        Activities("Wb").ItemClick(ActionSceneController.ACTION_WORLD_BOSS);
        Until(() => Object.FindObjectsOfType<ItemRankWorldBossController>().Any(r => r.name_txt.text == other && r.atk_txt.text == "777"), "damage rows");
        Assert.Contains("5", Find<PopupWorldBossController>().timesWar.text);
    }

    [Fact]
    public void J92_WorldBossRankRewards()
    {
        Activities("Gb").ItemClick(ActionSceneController.ACTION_WORLD_BOSS);
        Until(() => Find<PopupWorldBossController>() != null, "world boss");
        Find<PopupWorldBossController>().GiftClick();
        // Four rank reward rows, one of them for rank 1.
        Until(() => Object.FindObjectsOfType<ItemGiftBossController>().Length == 4, "rank reward rows");
        Assert.Contains(Object.FindObjectsOfType<ItemGiftBossController>(), r => r.rank_txt.text == "1");
    }

    [Fact]
    public void J93_SkipCooldownPaysGems_TooFewGemsRefused()
    {
        Activities("Sk");
        // Both cooldowns run 300 seconds ahead; only the material one is paid off below.
        Me.actWait[ActionSceneController.ACTION_HUNTING] = Me.actWait[ActionSceneController.ACTION_MATERIAL] = GameServer.PlayerData.Now() + 300;
        Me.gem = 5;
        // Pass 0 with 5 gems is refused; pass 1 runs after Me.gem = 20 and leaves 10, so a skip
        // costs 20 − 10 = 10 gems.
        for (int paid = 0; paid < 2; paid++)
        {
            Find<GroupItemActionController>().ItemClick(ActionSceneController.ACTION_MATERIAL);
            Until(() => Object.FindObjectsOfType<GateMaterialController>().Length == 5, "material gates");
            Object.FindObjectsOfType<GateMaterialController>().First(g => g.level_txt.text == "1").JoinClick();
            Until(() => Find<PopupConfirm>() != null, "skip asked");
            Find<PopupConfirm>().OkOnClick();
            Until(() => paid == 0 ? Engine.Show().Contains("Not enough gems.") : Gem == 10, "refused, then paid");
            // After the refusal the server's cooldown is still set; after paying it is cleared.
            Assert.Equal(paid == 0, Me.actWait[ActionSceneController.ACTION_MATERIAL] > 0);
            Assert.Equal(paid == 1, Engine.Show().Contains("level_Required_txt: " + I2.Loc.ScriptLocalization.Vao));   // open once paid
            Find<PopupMaterialActionController>().CloseOnClick();
            Until(() => Find<PopupMaterialActionController>() == null, "closed");
            // Set at the end of every pass; only pass 1 sees it.
            Me.gem = 20;
        }
        Assert.True(Me.actWait[ActionSceneController.ACTION_HUNTING] > 0);   // the hunting gates still wait
    }

    [Fact]
    public void J95_J96_EventsListAndClaimOnce()
    {
        GameSelectScene home = Home(Unique("Ev"));
        Me.AddExp(400);   // level 2: the first goal of the level event
        Settle();   // the popup closes on any other reply before its list
        home.eventClick();
        // Three reward rows and two event tabs.
        Until(() => Object.FindObjectsOfType<ItemEventReward>().Length == 3, "event rewards");
        Assert.Equal(2, Object.FindObjectsOfType<TagEvent>().Length);
        Assert.Contains("m_TxtTitle: Level up", Engine.Show());   // the event's info row, with no time
        // Only the level-2 goal's claim button is active, so exactly one row can be claimed.
        ItemEventReward[] claimable = Object.FindObjectsOfType<ItemEventReward>().Where(r => r.transform.Find("m_GoClaim/m_GoClaim").gameObject.activeSelf).ToArray();
        Assert.Single(claimable);
        claimable[0].onEventReceive();
        // Gold at 2500 together with one reward popup marks the claim.
        Until(() => Gold == 2500 && Rewards == 1, "reward taken");
        Until(() => Engine.Show().Contains("Danhan"), "shown as taken");
        // Switching to the Glory tab shows the other event's goals.
        Object.FindObjectsOfType<TagEvent>().First(t => t.EventID == (int)EventEnum.Glory).onClick();
        Until(() => Engine.Show().Contains("Trophies 500"), "the other event");

        // The level event is asked for again through the session, and after Settle the gold must
        // be unchanged.
        Game.GetInstance().session.ReceiveEvent((int)EventEnum.LevelUp);   // nothing more to take
        Settle();
        Assert.Equal(2500, Gold);
    }

    [Fact]
    public void J97_OnlineGiftOnlyWhenReady()
    {
        Home(Unique("Og"));
        // Waits until the gift status has arrived from the server.
        Until(() => !MiniModel.Instance.activeGiftModel.needUpdate, "gift status");
        Find<ActiveGift>().onClick();
        Until(() => MiniModel.Instance.activeGiftModel.timeRemain > 0, "next gift counting");
        // A second click while the timer runs must give nothing: gold stays at 2500 and the
        // server's gift index at 1.
        Find<ActiveGift>().onClick();
        Settle();
        Assert.Equal(2500, Gold);
        Assert.Equal(1, Me.giftIndex);
    }

    [Fact]
    public void J98_J99_GiftCodeOnce_UnknownRefused_LevelUpShown()
    {
        Home(Unique("Gc")).showSetting();
        Find<HistoryPlayer>().sendGiftCode();
        Until(() => Find<PopupGiftCode>() != null, "gift code popup");
        PopupGiftCode popup = Find<PopupGiftCode>();
        popup.inputText.text = "NOPE";
        popup.sendGiftCode();
        // An unknown code is refused by toast.
        Until(() => Toast("This gift code does not exist."), "unknown code refused");
        // "boost" gives enough exp for level 2, which also brings up the level-up popup.
        popup.inputText.text = "boost";
        popup.sendGiftCode();
        Until(() => UserModel.getInstance().mLevel.getLevel() == 2, "exp given");
        Until(() => Find<PopupLevelUp>() != null, "level-up notice");
        // Sending the same code again is refused, and the server level stays 2.
        popup.sendGiftCode();
        Until(() => Toast("You have already used this gift code."), "used once");
        Assert.Equal(2, Me.level);
    }

    [Fact]
    public void J99_RankUpShownAtHome()
    {
        Home(Unique("Ru"));
        // Lets home's own replies land before the rank is changed.
        Settle();
        // 600 trophies are set on the server and UpdateRank recomputes the rank from the database;
        // the asserted label for it is "Silver".
        Me.trophy = 600;
        Me.UpdateRank(DatabaseModel.getInstance());
        // The pair UPDATE_RANK_ID followed by the new rank goes to the client's reward parser, and
        // reloading home then shows the notice.
        RewardModel.parseListReward(new System.Collections.Generic.List<long> { RewardModel.UPDATE_RANK_ID, Me.rank });   // as a battle's rewards
        Game.GetInstance().mNetController.loadScene("GameSelectScene");
        Until(() => Find<PopupRankUp>() != null, "rank-up notice");
        Assert.Equal("Silver", Find<PopupRankUp>().labelRank.text);
    }

    [Fact]
    public void J100_DailySignInOnceADay_MissionRewardWhenDone()
    {
        GameSelectScene home = Home(Unique("Si"));
        home.rollUpClick();
        PopupSigninForRewards popup = Find<PopupSigninForRewards>();
        popup.onReceive();
        // The first sign-in brings gold to 2200 and hides the receive button; the second changes
        // nothing and the server counts one day.
        Until(() => Gold == 2200 && !popup.transform.Find("m_GoReceive/m_GoReceive").gameObject.activeSelf, "signed in");
        popup.onReceive();
        Settle();
        Assert.Equal(2200, Gold);
        Assert.Equal(1, Me.signDays);

        home.MissionClick();
        Until(() => Engine.Show().Contains("Sign in today 1/1 Nhan"), "sign-in mission done");
        Find<PopupMission>().onReceive(1);   // level 3 not reached
        // The sign-in mission pays: gold goes from 2200 to 2500, so 300.
        Find<PopupMission>().onReceive(0);
        Until(() => Gold == 2500 && Engine.Show().Contains("Sign in today 1/1 Danhan"), "mission reward taken");
        Assert.Equal(2500, Gold);
    }

    [Fact]
    public void J101_SpinChestAndSlotMachine_NoMoneyRefused()
    {
        GameSelectScene home = Home(Unique("Sp"));
        home.SpinClick();
        Until(() => Find<PopupLuckySpin>() != null, "spin popup");
        // Four spins are asked for, and the wait expects three stars.
        for (int i = 0; i < 4; i++) Find<PopupLuckySpin>().onSpin();
        Until(() => UserModel.getInstance().starLucky == 3, "three stars");
        // Exchange option 1 sets the stars back to 0 and gives at least 25 gems.
        Find<PopupLuckySpin>().onExchangeStar(1);
        Until(() => UserModel.getInstance().starLucky == 0 && Me.gem >= 25, "stars traded for gems");

        home.showChest();
        Until(() => Find<PopupLuckyBox>() != null, "chests");
        long gold = Me.gold;
        // Chest 1 costs 1000 gold and gives at least two materials on the server.
        Find<PopupLuckyBox>().onOpen(1);
        Until(() => Gold == gold - 1000, "gold chest opened");
        Assert.True(Me.materials.Values.Sum() >= 2);

        home.slotMachine();
        Until(() => Find<SlotMachineScript>() != null, "slot machine");
        SlotMachineScript slot = Find<SlotMachineScript>();
        // A bet of one more than the gold held is refused.
        slot.transform.Find("m_IpBet/m_IpBet").GetComponent<UnityEngine.UI.InputField>().text = "" + (Me.gold + 1);
        slot.onPlay();
        Until(() => Engine.Show().Contains("Not enough gold."), "bet above the gold refused");
        gold = Me.gold;
        slot.transform.Find("m_IpBet/m_IpBet").GetComponent<UnityEngine.UI.InputField>().text = "100";
        slot.onPlay();
        Until(() => Me.gold != gold, "played");
        Until(() => Gold == Me.gold, "balance shown");
        // Net gain plus the 100 stake must be 0, 200 or 500 + JACKPOT + 10; a lost spin leaves
        // gold 100 lower, so Me.gold − gold + 100 = 0.
        Assert.Contains(Me.gold - gold + 100, new long[] { 0, 200, 500 + GameServer.SocketServer.JACKPOT + 10 });
    }

    [Fact]
    public void J102_MailReadAndBonusTakenOnce()
    {
        GameSelectScene home = Home(Unique("Ma"));
        home.Inbox();
        MailController mail = Find<MailController>();
        // A leading "* " marks unread mail in the list.
        Until(() => Engine.Show().Contains("* Welcome!"), "unread mail listed");
        mail.ReadClick(0);
        // The server's mail record then holds 1 as its second number.
        Until(() => Me.mails[0].aNumber[1] == 1, "read");
        mail.ReceiveClick(0);
        // Taking the bonus brings gold to 3000 with one reward popup.
        Until(() => Gold == 3000 && Rewards == 1, "bonus taken");
        mail.CloseClick();
        home.Inbox();
        Until(() => Engine.Show().Contains("Welcome!") && !Engine.Show().Contains("* Welcome!"), "listed as read");
        // Taking it again after reopening leaves gold at 3000.
        mail.ReceiveClick(0);
        Settle();
        Assert.Equal(3000, Gold);
    }

    [Fact]
    public void J103_LeaderboardOfPlayersAndClans_ByEachColumn()
    {
        // Founds a clan from a raw Device that is disposed at once; the clan stays on the server
        // and is returned from the founder's record.
        GameServer.Clan Found(string founder, string name)
        {
            using (Other(founder, name)) { }
            return server.socket.Find(server.accounts.ByName(founder).userId).clan;
        }
        string top = Unique("Top"), clan = Unique("Cl");
        GameServer.Clan mine = Found(top, clan);
        // 99999 trophies put this clan first by trophies.
        mine.members[0].trophy = 99999;
        Found(Unique("Lv"), Unique("Rv")).level = 2;   // above mine by level, below it by trophies
        Home(Unique("Lb"));
        // Joins through the session with the clan's id, without the finder.
        Game.GetInstance().session.JoinClan(mine.id);
        Until(() => Scene == "ClanScene" && UserModel.getInstance().clan.listMemberClan.Count == 2, "in the clan");
        Find<ClanSceneController>().BackClick();
        Until(() => Scene == "GameSelectScene", "home");
        Find<GameSelectScene>().showRankTop();
        Until(() => Find<RankTopItem>() != null && Engine.Show().Contains(top), "top players");
        Assert.Contains("99999", Engine.Show());
        // Picks a tag by the name of its parent pool and its ID, since the two pools reuse IDs.
        System.Action<string, int> tap = (pool, id) => Object.FindObjectsOfType<TagsScript>().First(t => t.transform.parent.name == pool && t.ID == id).onClick();
        tap("m_PoolBigColumn", RankTopScript.USER_LEVEL);
        Until(() => Engine.Show().Contains("Level"), "by level");
        tap("m_PoolBigRow", 1);
        Until(() => Engine.Show().Contains("m_TranMeBody/m_CellPrefabs[1]/m_TxtName/m_TxtName: " + clan), "my clan");
        Assert.Contains("m_TranMeBody/m_CellPrefabs[1]/m_TxtSTT/m_TxtSTT: 2", Engine.Show());   // second by level
        tap("m_PoolBigColumn", RankTopScript.CLAN_TROPHY);
        // By trophies the player's clan moves to first.
        Until(() => Engine.Show().Contains("m_TranMeBody/m_CellPrefabs[1]/m_TxtSTT/m_TxtSTT: 1"), "first by trophies");
        Assert.Contains("m_PoolContent/m_CellPrefabs[1](Clone)/m_TxtNum/m_TxtNum: 99999", Engine.Show());
    }

    [Fact]
    public void J104_ClearedBossRaidHeadsItsGatesRankingOfTheWeek()
    {
        string name = Unique("Rb");
        var earlier = new System.Collections.Generic.List<ProtoTopBossDetail>();
        // Two earlier raids take 600000 and 600001, so this player's raid has to be faster to lead
        // the week.
        foreach (string host in new[] { "Ann", "Bob" })
            earlier.Add(new ProtoTopBossDetail { hostName = host, time = 600000 + earlier.Count, aUser = { new ProtoUser { name = host } } });
        // Days since the epoch divided by 7 give the week, times 1000 plus the gate; e.g. week
        // 2800 and gate 3 give 2800003.
        long thisWeek = GameServer.PlayerData.Now() / 86400 / 7 * 1000 + 3;   // this week, gate 3 (RankBoss's filter)
        server.socket.bossTops[thisWeek] = earlier;
        Home(name).playMode(RoomModel.BOSS);
        Until(() => Find<PanelRoomBoss>() != null && Me?.team != null, "boss room");
        Me.bossStars[1001] = Me.bossStars[1002] = 3;
        Game.GetInstance().session.playBoss(3, MapBossController.MAP_NORMAL);
        Until(() => Scene == "GameScene" && Me.match != null && Me.match.core.server_time > 0f, "raid on gate 3");
        // The record is kept in a local so the wait below reads the same object after its match
        // ends.
        GameServer.PlayerData me = Me;
        // Downs every monster of the running match so the gate counts as cleared.
        RoomJobTests.Down(me.match, u => u.unitType == UnitUI.TYPE_MONSTER);
        Until(() => me.match == null, "gate cleared");

        Game.GetInstance().mNetController.loadScene("RoomBossScene");
        Until(() => Find<RankBoss>() != null, "boss rooms");
        Find<RankBoss>().init();
        Until(() => Find<RankBoss>().thisWeek.name.text == name, "the fastest raid of the week first");
        // The best score stays with the first earlier raid.
        Assert.Equal("Ann", Find<RankBoss>().bestScore.name.text);
        // The new raid heads the stored list with a single user, so the count plus 2 equals 3.
        Assert.Equal(3, server.socket.bossTops[thisWeek][0].aUser.Count + 2);

        var forest = new System.Collections.Generic.List<ProtoTopBossDetail>();
        foreach (string host in new[] { "Cy", "Di", "Ed" })
            forest.Add(new ProtoTopBossDetail { hostName = host, time = 500000 + forest.Count, aUser = { new ProtoUser { name = host } } });
        // Subtracting 1000 and adding 3 gives the previous week and gate 6, e.g. 2800003 becomes
        // 2799006.
        server.socket.bossTops[thisWeek - 1000 + 3] = forest;   // last week, gate 6 (the filter's Forest)
        // Tab 1, the search and the Forest row together ask for that week's list.
        Find<RankBoss>().tabGroup.GetChild(1).GetComponent<TabButton>().OnClick();
        Find<RankBossSearchTypeMap>().SearchClick();
        Object.FindObjectsOfType<ItemTypeBossRank>().First(r => r.nameBoss.text == "Forest").itemClick();
        Until(() => Find<RankBoss>().thisWeek.name.text == "Cy", "last week's fastest raid on the Forest gate");
    }

    [Fact]
    public void J105_RankTiersAndSeasonRewards()
    {
        Home(Unique("Rt")).trophyClick();
        Until(() => Find<PopupRankDetail>() != null, "rank tiers");
        // One frame lets the tier items be created before they are counted.
        Engine.Frame();
        Assert.Equal(6, Object.FindObjectsOfType<ItemRankChild>().Length);
        Find<PopupRankDetail>().onGift();
        // Six season reward rows, showing the avatar icons 3 to 6.
        Until(() => Object.FindObjectsOfType<ItemGiftRank>().Length == 6, "season rewards");
        Until(() => new[] { 3, 4, 5, 6 }.All(id => Engine.Show().Contains("[image]: ico_avatar_" + id)), "Gold to Master's avatar icons");
    }
}
