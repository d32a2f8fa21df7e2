// The jobs of the rooms (J25, J27-J38): the battle log, team rooms and their members, invitations, the match search,
// battle items, boss rooms and boss support, the arena, through the game's own scenes against the stand-in server run
// in-process; the other player is a raw device.
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

public class RoomJobTests : ClientTests, System.IDisposable
{
    /// <summary>
    /// Kept in a field rather than a using block so it outlives Started, which returns only the
    /// match.
    /// </summary>
    Device table;   // the rival's battle connection: open until the test ends (a dropped one ends the match forced)

    public RoomJobTests(LobbyServer fixture) : base(fixture) { }

    /// <summary>
    /// This method hides the base Dispose. System.IDisposable is listed again on the class, so the
    /// interface maps to this method; the rival's battle device is closed first, then the base
    /// cleanup runs. A call through a ClientTests reference would reach only the base method.
    /// </summary>
    public new void Dispose()
    {
        table?.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Evaluated anew on each access, so it always follows the client's current userId on the
    /// in-process server.
    /// </summary>
    GameServer.PlayerData Me => server.socket.Find(UserModel.getInstance().userId);

    // the home of a new player, then its room of that mode
    PanelRoom Room(string name, int mode)
    {
        Home(Unique(name)).playMode(mode);
        // The room counts as ready only once its slot 0 shows the player's own id, i.e. the player
        // sits in it as the first slot.
        Until(() => Find<PanelRoom>() != null && Find<PanelRoom>().slot[0].GetComponent<SlotRoomController>().slotId == UserModel.getInstance().userId, "room");
        return Find<PanelRoom>();
    }

    // another player, logged in on its own device
    Device Rival(string name)
    {
        var rival = new Device(server, Player(Unique(name)));
        // Service 50 is asked with an empty vector before the device is used; the other tests'
        // devices do the same right after being made.
        rival.Ask(50, new CommonVector());
        return rival;
    }

    // the rival joins the player's room; the room shows it
    void Joins(Device rival, PanelRoom room)
    {
        // Service 21 carries the id of the player's server team; the wait passes once slot 1 shows
        // any user id.
        rival.Ask(21, new CommonVector { aNumber = { Me.team.id } });
        Until(() => room.slot[1].GetComponent<SlotRoomController>().slotId > 0, "member shown");
    }

    // the battle of the player, its table joined by the rival device (null: none), started on the server
    GameServer.Match Started(Device rival)
    {
        // Both the client's scene and the server's match record must be there before the match is
        // read.
        Until(() => Scene == "GameScene" && Me.match != null, "battle");
        GameServer.Match m = Me.match;
        // With no rival, table stays null, so neither the join nor the 28 request is sent and the
        // match has to start with the player alone.
        table = rival?.Battle(server);
        table?.Ask(28, new CommonVector { aString = { m.key } });
        // server_time above 0 is taken as the sign that the server has begun running the match.
        Until(() => m.core.server_time > 0f, "battle started");
        return m;
    }

    // the units of a match that the rule picks go down (as if bombed); the match then ends
    internal static void Down(GameServer.Match m, System.Func<Player, bool> which)
    {
        // ToList copies the units first so the loop does not walk lstUnit itself. Only units that
        // are Player instances are tested by the rule, and hp is set to 0 directly rather than
        // through damage.
        foreach (Unit u in m.core.lstUnit.Values.ToList())
            if (u is Player p && which(p)) p.currHp = 0;
    }

    // every gate of boss map 0 (mode 1) cleared with these stars
    void ClearedMap0(GameServer.PlayerData p, int stars)
    {
        // Keys are 1000 + gate, so 1001 to 1010 are gates 1 to 10; SuperGates uses 2000 + gate for
        // the super map.
        for (int g = 1; g <= 10; g++) p.bossStars[1000 + g] = stars;
    }

    // the gate popup of super map 0: gate 1 cleared with 3 stars and fought that often today, gate 2 with 2 stars
    ChoseGateController SuperGates(string name, int fights)
    {
        Home(Unique(name));
        Me.bossStars[2001] = 3;
        Me.bossStars[2002] = 2;
        // The wait on Fought(1) == fights below confirms that the client has received this count
        // before the gate popup is opened.
        Me.bossFights[2001] = fights;
        Find<GameSelectScene>().playMode(RoomModel.BOSS);
        Until(() => GameObject.Find("ItemMapBoss0") != null, "boss room");
        Find<PanelRoomBoss>().MapTypeClick(MapBossController.MAP_SUPER);
        Until(() => Fought(1) == fights, "super gates");
        GameObject.Find("ItemMapBoss0").GetComponent<ItemMapBossController>().ItemClick();
        return GameObject.Find("PopupGateBoss(Clone)").GetComponent<ChoseGateController>();
    }

    /// <summary>
    /// Returns -1 when the client knows neither the super mode nor that gate yet, so a wait for 0
    /// fights cannot pass before the status arrives.
    /// </summary>
    static int Fought(int gate) => UserModel.getInstance().mMapBossStatus.lstMode.TryGetValue(MapBossController.MAP_SUPER, out ModeBossStatus s)
        && s.lstGateCount.TryGetValue(gate, out int n) ? n : -1;

    [Fact]
    public void J25_BattleLogFromTheProfile_EmptyLogToast_ThenTheWonMatchAndItsRewards()
    {
        GameSelectScene home = Home(Unique("Abe"));
        home.showinfoPlayer();
        GameObject.Find("TabLibrary").SendMessage("OnClick");
        Until(() => Toast("You have no any History of Battle!"), "empty log");

        string rivalName = Unique("Rio");
        using (var rival = new Device(server, Player(rivalName)))
        {
            RivalMatch(home, rival, RoomModel.SOLO);
            GameServer.Match m = Started(rival);
            GameServer.PlayerData me = Me;
            // Every player other than the own one goes down, so the own side wins.
            Down(m, u => u.id != me.id);
            Until(() => Find<PopupEndGame>() != null, "won");
        }
        Find<PopupEndGame>().CloseClick();
        Until(() => Find<GameSelectScene>() != null, "home");
        Find<GameSelectScene>().showinfoPlayer();
        GameObject.Find("TabLibrary").SendMessage("OnClick");
        Until(() => Find<CellLog>() != null, "log rows");
        Assert.Contains("Win", Engine.Show());
        Assert.Contains(rivalName, Engine.Show());
        // The path prefix of each reward quantity line in Engine.Show's dump; the lines are
        // matched by it and the text after it is kept, in the order shown.
        string qty = "CanvasPopup/PopupLogs(Clone)/m_vGroupTrans/m_vGroupTrans/CellLog(Clone)/m_RewardGroup/m_RewardGroup/ItemReward(Clone)/m_TxtQty/m_TxtQty: ";
        string[] rewards = Engine.Show().Split('\n').Where(l => l.StartsWith(qty)).Select(l => l.Substring(qty.Length)).ToArray();
        Assert.Equal(new[] { "200", "50", "20" }, rewards);   // the gold, exp and trophies the win gave
    }

    [Fact]
    public void J27_RoomFollowsMembersJoiningAndLeaving_NewHostAfterTheHostLeft()
    {
        PanelRoom room = Room("Fay", RoomModel.TEAM);
        using (Device rival = Rival("Gil"))
        {
            Joins(rival, room);
            Assert.Contains("Gil", room.slot[1].GetComponent<SlotRoomController>().nameUser.text);
            // After the rival's 22, slot 1 must empty and the server team must keep only one
            // member.
            rival.Ask(22);
            Until(() => !room.slot[1].GetComponent<SlotRoomController>().avatarUI.gameObject.activeSelf, "slot emptied");
            Assert.DoesNotContain("Script/slot[1]/", Engine.Show());   // neither name nor level left
            Assert.Single(Me.team.members);

            // The rival opens its own team room (20 with mode TEAM, waiting for answer 34). The
            // hostId in the ProtoTeamStatus names the server player owning it, and the client
            // joins that player's team.
            int host = (int)K2Socket1.parse<ProtoTeamStatus>(rival.Ask(20, new CommonVector { aNumber = { RoomModel.TEAM } }, 34).data).hostId;
            Game.GetInstance().session.joinTeam(server.socket.Find(host).team.id);
            Until(() => Find<PanelRoomTeam>() != null && Find<PanelRoomTeam>().txt_Play.text == I2.Loc.ScriptLocalization.Sansang, "a member of the rival's room");
            room = Find<PanelRoomTeam>();
            Until(() => room.slot[1].GetComponent<SlotRoomController>().ready.activeSelf, "own ready mark");   // the member's 42
            Assert.False(room.slot[0].GetComponent<SlotRoomController>().ready.activeSelf);   // the host said no ready
            // The rival, host of that room, leaves with 22; the client, the one member left, has
            // to become host, and its button text turns to Batdau.
            rival.Ask(22);
            Until(() => Find<PanelRoomTeam>().txt_Play.text == I2.Loc.ScriptLocalization.Batdau, "the new host's Start");
            Assert.True(UserModel.getInstance().roomModel.isHost());
        }
    }

    [Fact]
    public void J28_MemberReadyThenHostStartsTheSearch_MemberCannotStart()
    {
        PanelRoom room = Room("Hal", RoomModel.TEAM);
        using (Device rival = Rival("Ian"))
        {
            Joins(rival, room);
            rival.Ask(42);
            Until(() => room.slot[1].GetComponent<SlotRoomController>().readyPlay, "ready mark");
            // Sent with a null body and waiting for SLIDE_MSG: the refusal to a non-host's 25
            // comes back as a slide message whose first string is the text.
            Action refused = rival.Ask(25, null, BemConstants.SLIDE_MSG);
            Assert.Equal("Only the host of the room can start.", K2Socket1.parse<CommonVector>(refused.data).aString[0]);
            room.startGame();
            Until(() => Find<PanelSearching>() != null, "search panel");
            Assert.True(Me.team.searching);
        }
    }

    [Fact]
    public void J29_HostKicksAMemberThenLeaves()
    {
        PanelRoom room = Room("Jo", RoomModel.TEAM);
        using (Device rival = Rival("Kai"))
        {
            Joins(rival, room);
            // KickMember only opens the confirmation; the kick goes out on OK, and the rival's
            // device waits for its 32 notice before the slot is checked.
            room.KickMember(1);
            Find<PopupConfirm>().OkOnClick();
            rival.Next(32);
            Until(() => !room.slot[1].GetComponent<SlotRoomController>().avatarUI.gameObject.activeSelf, "slot emptied");
            Assert.Single(Me.team.members);
        }
        // Held in a local so that the check after leaving reads the same server record.
        GameServer.PlayerData me = Me;
        room.close();
        Until(() => Scene == "GameSelectScene", "home");
        Assert.Null(me.team);
    }

    [Fact]
    public void J30_ChosenOwnedItemsGoIntoTheBattleAndAreSpent()
    {
        PanelRoom room = Room("Bo", RoomModel.TEAM);
        room.EquipClick();
        GameServer.PlayerData p = Me;
        // Two TNT are owned, so one can be used and one can be left over.
        p.items[ItemUseModel.ITEM_TNT] = 2;
        PopupChooseEquip popup = Popup<PopupChooseEquip>("PopupChooseEquip(Clone)");
        UserModel.getInstance().roomModel.lstIdEquip[0] = ItemUseModel.ITEM_TNT;
        UserModel.getInstance().roomModel.lstIdEquip[1] = ItemUseModel.ITEM_DRILL;   // not owned
        // Only the owned TNT reaches battleItems; the unowned drill is left out, so the count is
        // 1.
        popup.slotClick(2);
        Until(() => p.battleItems.Count == 1, "chosen");
        Assert.Equal(ItemUseModel.ITEM_TNT, p.battleItems[0]);

        using (Device rival = Rival("Cid"))
        {
            // The rival makes a team room of its own and starts it (25) before the client starts,
            // giving the match search a second team.
            rival.Ask(20, new CommonVector { aNumber = { RoomModel.TEAM } }, 34);
            rival.Ask(25);
            room.startGame();
            GameServer.Match m = Started(rival);
            // Slot 1 of the battle items must hold the TNT before useItem(1) uses that slot.
            Until(() => Find<GameScene>().startGame && Find<GameScene>().lstItemEquip[1].getIdEquip() == ItemUseModel.ITEM_TNT, "item slot");
            Find<GameScene>().useItem(1);
            // The server-side unit's TNT count drops from 2 to 1 after the use.
            Until(() => ((Player)m.core.getUnit(p.id)).lstItem[ItemUseModel.ITEM_TNT] == 1, "item used");
            Down(m, u => u.id != p.id);
            Until(() => p.match == null, "match over");
            // After the match the stored count is 1: the used TNT is spent and the unused one
            // stays.
            Assert.Equal(1, p.items[ItemUseModel.ITEM_TNT]);
        }
    }

    [Fact]
    public void J35_BossRoomShowsMapsAndTheAwardIsTakenOnce()
    {
        Home(Unique("Cal"));
        ClearedMap0(Me, 3);
        Find<GameSelectScene>().playMode(RoomModel.BOSS);
        Until(() => GameObject.Find("ItemMapBoss0") != null && Engine.Show().Contains("complete_map_3star"), "map 0 complete");
        Assert.Contains("[image]: Lock", Engine.Show());   // map 1 not open yet

        // Gold is read first, so the award is checked as a difference of 1000 whatever the
        // starting balance.
        long gold = Me.gold;
        GameObject.Find("ItemMapBoss0").GetComponent<ItemMapBossController>().AwardOnClick();
        Until(() => UserModel.getInstance().getGold() == gold + 1000, "award");
        Assert.Equal(2, Me.items[ItemUseModel.ITEM_REVIVAL]);
        Assert.NotNull(Find<popup_show_gift>());

        // A second award request for the same map goes straight through the session; it is
        // refused, and gold stays at gold + 1000.
        Game.GetInstance().session.MapBossGetAward(0, 2, 1);   // again: nothing more
        Until(() => Engine.Show().Contains("There is no award to take on this map."), "refused");
        Assert.Equal(gold + 1000, Me.gold);
    }

    [Fact]
    public void J35_UsedUpSuperGateBoughtBackForGems()
    {
        // Starting with the fights count at BOSS_FIGHTS, gate 1 has no fights left today.
        ChoseGateController gates = SuperGates("Fio", GameServer.SocketServer.BOSS_FIGHTS);
        gates.GateClick(1);
        gates.PlayClick();
        Until(() => Engine.Show().Contains("No fights left on this gate today."), "used up");
        gates.RefreshClick();
        Until(() => Find<PopupExchangeController>() != null, "exchange popup");
        Find<PopupExchangeController>().BuyClick();
        // Once the fights are bought back, the client's count for gate 1 reads 0 again.
        Until(() => Fought(1) == 0, "fights back");
        Assert.Equal(10, Me.gem);
    }

    [Fact]
    public void J35_ThreeStarGateSwept_OtherGateRefused()
    {
        ChoseGateController gates = SuperGates("Gus", 0);
        gates.GateClick(2);
        gates.SweepClick();
        Until(() => Engine.Show().Contains("Only a gate cleared with 3 stars can be swept."), "2 stars refused");
        long gold = Me.gold;
        gates.GateClick(1);
        gates.SweepClick();
        // With 0 fights so far, sweeping gate 1 counts one fight and pays 200 gold.
        Until(() => Fought(1) == 1, "swept");
        Assert.Equal(gold + 200, UserModel.getInstance().getGold());
        Assert.NotNull(Find<popup_show_gift>());
    }

    [Fact]
    public void J36_HostPicksMapAndGateAndClearsIt_LockedMapRefused()
    {
        Room("Dee", RoomModel.BOSS);
        // Map 1 shows Lock for a new player, whose map 0 is not cleared.
        Until(() => GameObject.Find("ItemMapBoss1") != null && Engine.Show().Contains("Lock"), "maps");
        GameObject.Find("ItemMapBoss1").GetComponent<ItemMapBossController>().ItemClick();
        Assert.True(Toast(I2.Loc.ScriptLocalization.Banchuamoduocainay));

        Find<PanelRoomBoss>().startGame();
        Until(() => Engine.Show().Contains("Choose a boss map and a gate first."), "no gate chosen");
        // Bypasses the UI to ask for gate 5 of the normal map, which a new player has not opened.
        Game.GetInstance().session.playBoss(5, MapBossController.MAP_NORMAL);
        Until(() => Engine.Show().Contains("This gate is not open yet."), "gate 5 locked");
        GameObject.Find("ItemMapBoss0").GetComponent<ItemMapBossController>().ItemClick();
        ChoseGateController gates = Find<ChoseGateController>();
        Assert.Equal(1, gates.gateId);   // the first gate is the current one
        gates.PlayClick();
        GameServer.Match m = Started(null);
        Assert.Equal(RoomModel.BOSS, m.type);
        GameServer.PlayerData me = Me;
        // Only monster units go down and the player survives, so gate 1 of map 0 counts as cleared
        // and its 3 stars land under key 1001.
        Down(m, u => u.unitType == UnitUI.TYPE_MONSTER);
        Until(() => me.match == null, "gate cleared");
        Assert.Equal(3, me.bossStars[1001]);
    }

    // J36: a boss fight whose client went (both connections dropped) runs on; a new start of the same account is asked at home
    GameServer.Match LeftBossFight(string name)
    {
        Room(name, RoomModel.BOSS);
        Until(() => GameObject.Find("ItemMapBoss0") != null, "maps");
        GameObject.Find("ItemMapBoss0").GetComponent<ItemMapBossController>().ItemClick();
        Find<ChoseGateController>().PlayClick();
        GameServer.Match m = Started(null);
        GameServer.PlayerData me = Me;
        // Both the lobby and the battle connections are dropped; the wait confirms that the server
        // has let go of the lobby link and that the match has no connection left, while the match
        // itself runs on.
        Game.GetInstance().session.DisconnectSocket();
        Game.GetInstance().sessionBattle.DisconnectSocket();
        Until(() => me.lobby == null && m.conns.Count == 0, "client gone");
        // A fresh client start logs into the same account, so the server can recognize the running
        // match.
        NewStart();
        LoginAs(me.account.username);
        Enter();
        Until(() => Scene == "GameSelectScene" && Find<PopupConfirm>() != null, "asked at home");
        Assert.Contains("Your battle is still going on. Go back into it?", Engine.Show());
        return m;
    }

    [Fact]
    public void J36_BackIntoALeftBossFight()
    {
        GameServer.Match m = LeftBossFight("Ada");
        Find<PopupConfirm>().OkOnClick();
        Until(() => Scene == "GameScene" && m.conns.ContainsKey(Me.id) && Find<GameScene>().startGame, "back in the running battle");
        // Assert.Same proves that the client rejoined the very match it left, not a new one.
        Assert.Same(m, Me.match);
        GameServer.PlayerData me = Me;
        Down(m, u => u.unitType == UnitUI.TYPE_MONSTER);
        Until(() => me.match == null, "gate cleared");
    }

    [Fact]
    public void J36_LeftBossFightDeclined_ThenOverWhenAskedAgain()
    {
        GameServer.Match m = LeftBossFight("Ben");
        GameServer.PlayerData me = Me;
        Find<PopupConfirm>().CloseOnclick();
        Until(() => me.match == null, "let go");
        Assert.DoesNotContain(me, m.players);
        Down(m, u => u.unitType == UnitUI.TYPE_MONSTER);   // it ends with no one in it
        // Asks again to enter the old battle after it has ended; the client must stay at home and
        // show that the battle is over.
        Game.GetInstance().session.reJoinOutGame(1);
        Until(() => Engine.Show().Contains("That battle is over."), "over");
        Assert.Equal("GameSelectScene", Scene);
    }

    [Fact]
    public void J37_BossSupportUsedThenSkippedForGems_TooFewGemsRefused()
    {
        PanelRoomBoss room = (PanelRoomBoss)Room("Eve", RoomModel.BOSS);
        SupportBossModel support = UserModel.getInstance().mSupportBoss;
        // The support status has arrived once the skip fee is above 0 and the support is not yet
        // used (status 0).
        Until(() => support.feeSkipTimeSupport > 0 && support.supportStatus == 0, "support status");
        // Inviting friend 999 to battle uses the support, turning the status to 1.
        Game.GetInstance().session.inviteFriendBattle(999, "nobody");
        Until(() => support.supportStatus == 1, "support used");

        // With 20 gems the skip leaves 10, so the fee is 10, which 5 gems cannot cover.
        Me.gem = 5;
        room.FriendClick();
        Find<PopupConfirm>().OkOnClick();
        Until(() => Engine.Show().Contains("Not enough gems."), "refused");
        Assert.Equal(1, support.supportStatus);

        Me.gem = 20;
        room.FriendClick();
        // More than one PopupConfirm can be present after the refusal; the last one found is the
        // one answered.
        Object.FindObjectsOfType<PopupConfirm>().Last().OkOnClick();
        Until(() => UserModel.getInstance().getGem() == 10, "wait skipped");
        Assert.Equal(0, support.supportStatus);
        Assert.Equal(1, Me.supportUsed);
    }

    [Fact]
    public void J31_HostPicksTheMap_MemberRefused()
    {
        PanelRoom room = Room("Lea", RoomModel.TEAM);
        Find<PopupListMap>().init();
        Find<PopupListMap>().ChosseMap(2);
        Until(() => Me.team.mapId == 2, "map chosen");
        UserModel.getInstance().roomModel.hostId = 0;   // as a member sees it
        Find<PopupListMap>().ChosseMap(3);
        // The Toast is checked at once, with no wait, after the refused pick.
        Assert.True(Toast(I2.Loc.ScriptLocalization.Bankhongphaichuphong));
    }

    [Fact]
    public void J32_InviteAFriendFoundByName()
    {
        Room("Max", RoomModel.TEAM);
        string name = Unique("Ned");
        using (var rival = new Device(server, Player(name)))
        {
            rival.Ask(50, new CommonVector());
            // The invite popup is expected to be open already in the player's team room.
            PopupInviteBattle popup = Find<PopupInviteBattle>();
            popup.nameFind.text = name;
            popup.FindFriendClick();
            Until(() => Find<ItemFriendInvite>() != null, "found");
            Find<ItemFriendInvite>().InviteOnClick();
            // The rival's device waits for a 24 message whose ProtoInviteBattle must name the
            // player's team.
            ProtoInviteBattle invite = K2Socket1.parse<ProtoInviteBattle>(rival.Next(24).data);
            Assert.Equal(Me.team.id, invite.teamId);
        }
    }

    [Fact]
    public void J33_InvitationReceivedAndAccepted_KickedThenInvitedAgain()
    {
        Home(Unique("Oli"));
        using (Device rival = Rival("Pam"))
        {
            rival.Ask(20, new CommonVector { aNumber = { RoomModel.TEAM } }, 34);
            // The rival, host of its own team room, invites the player's user id with 23.
            rival.Ask(23, new CommonVector { aNumber = { UserModel.getInstance().userId }, aString = { "me" } });
            Until(() => Find<PopupNotifyDown>() != null, "invitation banner");
            Find<PopupNotifyDown>().OkOnClick();
            Until(() => Find<PanelRoom>() != null && UserModel.getInstance().roomModel.idUserMyTeam.Count == 2, "in the room");
            // Next(37) waits for the notice on the rival's device after the player has joined.
            rival.Next(37);
            Assert.Equal(2, Me.team.members.Count);

            // The rival, as host, kicks the player with 32; the client has to end up at home with
            // neither the room nor the banner left.
            rival.Ask(32, new CommonVector { aNumber = { UserModel.getInstance().userId } });
            Until(() => Scene == "GameSelectScene" && Find<PanelRoom>() == null && Find<PopupNotifyDown>() == null, "kicked home");
            // Inviting again checks that a kicked player can still receive a new invitation.
            rival.Ask(23, new CommonVector { aNumber = { UserModel.getInstance().userId }, aString = { "me" } });
            Until(() => Find<PopupNotifyDown>() != null, "the next invitation's banner");
        }
    }

    [Fact]
    public void J34_SearchShownAndCancelled()
    {
        Room("Quy", RoomModel.TEAM).startGame();
        Until(() => Find<PanelSearching>() != null, "search panel");
        Find<PanelSearching>().close();
        Until(() => Find<PanelSearching>() == null, "search closed");
        Assert.False(Me.team.searching);
    }

    [Fact]
    public void J38_ArenaJoinBracketSearchAndBattle_CancelledSearch()
    {
        Home(Unique("Ria")).ActionBtnClick();
        Until(() => Find<GroupItemActionController>() != null, "activities");
        Find<GroupItemActionController>().ItemClick(ActionSceneController.ACTION_ARENA);
        Until(() => Find<ArenaScene>() != null, "arena");
        using (Device rival = Rival("Sam"))
        {
            // The rival joins the arena with 236, so the bracket shown next lists it.
            rival.Ask(236);
            Find<ArenaScene>().HistoryClick();
            Until(() => Find<ArenaScene>().popupHistory.gameObject.activeSelf && Engine.Show().Contains("Sam"), "bracket");

            Find<ArenaScene>().SearchClick();
            Until(() => Find<PanelArenaSearch>() != null, "searching");
            Find<PanelArenaSearch>().close();
            Until(() => Find<PanelArenaSearch>() == null, "search cancelled");

            Find<ArenaScene>().SearchClick();
            Until(() => Find<PanelArenaSearch>() != null, "searching again");
            // The rival's own search (237) meets the client's search, which is already running.
            rival.Ask(237);
            GameServer.Match m = Started(rival);
            Assert.Equal(RoomModel.SOLO, m.type);
            GameServer.PlayerData me = Me;
            Down(m, u => u.id != me.id);
            Until(() => me.match == null, "won");
            // After the win, the list that answers 239 must hold the winner's name at index
            // ARENA_SIZE.
            Assert.Equal(me.name, K2Socket1.parse<ProtoListUser>(rival.Ask(239).data).aUser[GameServer.SocketServer.ARENA_SIZE].name);
        }
    }
}
