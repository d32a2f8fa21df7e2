// The jobs of the rooms (J25, J30, J35-J37): the battle log, battle items, boss rooms and boss support, through the
// game's own scenes against the stand-in server run in-process.
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

public class RoomJobTests : ClientTests
{
    public RoomJobTests(LobbyServer fixture) : base(fixture) { }

    GameServer.PlayerData Me => server.socket.Find(UserModel.getInstance().userId);

    // the home of a new player, then its room of that mode
    PanelRoom Room(string name, int mode)
    {
        Home(Unique(name)).playMode(mode);
        Until(() => Find<PanelRoom>() != null && UserModel.getInstance().roomModel.hostId == UserModel.getInstance().userId, "room");
        return Find<PanelRoom>();
    }

    // every gate of boss map 0 (mode 1) cleared with these stars
    void ClearedMap0(GameServer.PlayerData p, int stars)
    {
        for (int g = 1; g <= 10; g++) p.bossStars[1000 + g] = stars;
    }

    [Fact]
    public void J25_BattleLogFromTheProfile_EmptyLogToast()
    {
        Home(Unique("Abe")).showinfoPlayer();
        GameObject.Find("TabLibrary").SendMessage("OnClick");
        Until(() => Toast("You have no any History of Battle!"), "empty log");

        var match = new ProtoEndgame { winTeam = 1, mode = RoomModel.SOLO, aReward = { RewardModel.GOLD, 2200, 200 } };
        match.aUser.Add(new ProtoUser { id = UserModel.getInstance().userId, name = "Abe", infor = { 1 } });
        match.aUser.Add(new ProtoUser { id = 999, name = "Rival", infor = { 2 } });
        Me.history.Add(match);
        GameObject.Find("TabLibrary").SendMessage("OnClick");
        Until(() => Find<CellLog>() != null, "log rows");
        Assert.Contains("Win", Engine.Show());
        Assert.Contains("Abe, Rival", Engine.Show());
    }

    [Fact]
    public void J30_ChosenOwnedItemsGoIntoTheBattle()
    {
        Room("Bo", RoomModel.TEAM).EquipClick();
        GameServer.PlayerData p = Me;
        p.items[ItemUseModel.ITEM_TNT] = 2;
        PopupChooseEquip popup = Popup<PopupChooseEquip>("PopupChooseEquip(Clone)");
        UserModel.getInstance().roomModel.lstIdEquip[0] = ItemUseModel.ITEM_TNT;
        UserModel.getInstance().roomModel.lstIdEquip[1] = ItemUseModel.ITEM_DRILL;   // not owned
        popup.slotClick(2);
        Until(() => p.battleItems.Count == 1, "chosen");
        Assert.Equal(ItemUseModel.ITEM_TNT, p.battleItems[0]);
    }

    [Fact]
    public void J35_BossRoomShowsMapsAndTheAwardIsTakenOnce()
    {
        Home(Unique("Cal"));
        ClearedMap0(Me, 3);
        Find<GameSelectScene>().playMode(RoomModel.BOSS);
        Until(() => GameObject.Find("ItemMapBoss0") != null && Engine.Show().Contains("complete_map_3star"), "map 0 complete");
        Assert.Contains("[image]: Lock", Engine.Show());   // map 1 not open yet

        long gold = Me.gold;
        GameObject.Find("ItemMapBoss0").GetComponent<ItemMapBossController>().AwardOnClick();
        Until(() => UserModel.getInstance().getGold() == gold + 1000, "award");
        Assert.Equal(2, Me.items[ItemUseModel.ITEM_REVIVAL]);
        Assert.NotNull(Find<popup_show_gift>());

        Game.GetInstance().session.MapBossGetAward(0, 2, 1);   // again: nothing more
        Until(() => Engine.Show().Contains("There is no award to take on this map."), "refused");
        Assert.Equal(gold + 1000, Me.gold);
    }

    [Fact]
    public void J36_HostPicksMapAndGateAndFights_LockedMapRefused()
    {
        Room("Dee", RoomModel.BOSS);
        Until(() => GameObject.Find("ItemMapBoss1") != null && Engine.Show().Contains("Lock"), "maps");
        GameObject.Find("ItemMapBoss1").GetComponent<ItemMapBossController>().ItemClick();
        Assert.True(Toast(I2.Loc.ScriptLocalization.Banchuamoduocainay));

        GameObject.Find("ItemMapBoss0").GetComponent<ItemMapBossController>().ItemClick();
        ChoseGateController gates = Find<ChoseGateController>();
        Assert.Equal(1, gates.gateId);   // the first gate is the current one
        gates.PlayClick();
        Until(() => Scene == "GameScene", "boss fight");
        Assert.Equal(RoomModel.BOSS, Me.match.type);
        Assert.Equal(1, Me.match.gate);
    }

    [Fact]
    public void J37_BossSupportUsedThenSkippedForGems_TooFewGemsRefused()
    {
        PanelRoomBoss room = (PanelRoomBoss)Room("Eve", RoomModel.BOSS);
        SupportBossModel support = UserModel.getInstance().mSupportBoss;
        Until(() => support.feeSkipTimeSupport > 0 && support.supportStatus == 0, "support status");
        Game.GetInstance().session.inviteFriendBattle(999, "nobody");
        Until(() => support.supportStatus == 1, "support used");

        Me.gem = 5;
        room.FriendClick();
        Find<PopupConfirm>().OkOnClick();
        Until(() => Engine.Show().Contains("Not enough gems."), "refused");
        Assert.Equal(1, support.supportStatus);

        Me.gem = 20;
        room.FriendClick();
        Object.FindObjectsOfType<PopupConfirm>().Last().OkOnClick();
        Until(() => UserModel.getInstance().getGem() == 10, "wait skipped");
        Assert.Equal(0, support.supportStatus);
        Assert.Equal(1, Me.supportUsed);
    }
}
