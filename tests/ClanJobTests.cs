// The clan and clan-war jobs (J69-J87) through the game's own scenes and popups, against the stand-in server run
// in-process; the other member plays from a raw Device.
using System.Linq;
using com.proto;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Drives the clan and clan-war jobs through the client's scenes and popups while other players act
/// from raw Devices, then checks each outcome on the client models and on the server's player and
/// clan records. The helpers chain: Found logs in a fresh player and founds a clan through Finder,
/// Reopen re-enters the clan scene until the member list matches the server, and Profile opens one
/// member's popup from that list. Me reads the server record of the logged-in user, so tests can
/// set gems, rooms or scores directly and assert the server side. The last two tests skip the UI
/// and call the server services directly, reading refusals through Said.
/// </summary>
public class ClanJobTests : ClientTests
{
    public ClanJobTests(LobbyServer fixture) : base(fixture) { }

    /// <summary>
    /// Looks the server record up by the client's userId on every read, so it only means something
    /// after Home has logged a player in.
    /// </summary>
    GameServer.PlayerData Me => server.socket.Find(UserModel.getInstance().userId);
    static UserClanModel MyClan => UserModel.getInstance().clan;
    /// <summary>
    /// A substring test on the engine's text dump of what is shown, so any longer text that
    /// contains msg also counts.
    /// </summary>
    static bool Slide(string msg) => Engine.Show().Contains(msg);

    /// <summary>
    /// Resolves a player's userId from the server accounts by name; this is how the tests reach the
    /// server record of a raw Device's player.
    /// </summary>
    int Id(string name) => server.accounts.ByName(name).userId;

    // back home and into the clan again: the members as the server has them
    void Reopen(int members)
    {
        // The wait includes the member count, so the caller reads a list that already holds
        // players who joined from raw Devices, e.g. Reopen(3) after two joins to a founder's clan.
        Find<ClanSceneController>().BackClick();
        Until(() => Find<GameSelectScene>() != null, "home");
        Find<GameSelectScene>().ClanBtnClick();
        Until(() => Scene == "ClanScene" && MyClan.listMemberClan.Count == members, "clan home again");
    }

    PopupClanCreateController Finder()
    {
        // Must be called from home, since it clicks the GameSelectScene's clan button; it returns
        // the finder popup once it exists.
        Find<GameSelectScene>().ClanBtnClick();
        return Popup<PopupClanCreateController>("PopupClanCreate(Clone)");
    }

    // home of a new player who founds a clan through the finder (J71)
    ClanSceneController Found(string clan)
    {
        Home(Unique("Lea"));
        // Adds exactly the creation price on the server and mirrors the new balance on the client,
        // so both sides agree before CreateClanClick checks the gems.
        Me.gem += BombConstant.COST_GEM_CREATE_CLAN;
        UserModel.getInstance().SetGem(Me.gem);
        PopupClanCreateController finder = Finder();
        finder.TabOnclick(1);
        finder.nameClan.text = clan;
        // J72 and J79 expect this exact slogan back from the server.
        finder.slogan.text = "We roar";
        finder.CreateClanClick();
        // Waits for the clan's name as well as the scene, since the scene can load before the clan
        // data is filled in.
        Until(() => Scene == "ClanScene" && Find<ClanSceneController>().nameClan.text == clan, "clan home");
        return Find<ClanSceneController>();
    }

    InfoMemberClanCommon Profile(string name)
    {
        // The previous member popup must be gone first, otherwise the lookup below could return
        // it; J75 opens two profiles in turn.
        Until(() => Find<InfoMemberClanCommon>() == null, "no other profile open");
        Until(() => MyClan.listMemberClan.Any(m => m.name == name), "member listed");
        // The click goes through the member list controller with the model's own entry for that
        // name.
        Find<MemberClanController>().ItemMemberClick(MyClan.listMemberClan.First(m => m.name == name));
        return Popup<InfoMemberClanCommon>("InfoMemberClan(Clone)");
    }

    [Fact]
    public void J69_FindClan_SuggestionsSearchAndTop_BadIdRefused()
    {
        string clan = Unique("Fox");
        // Other with a clan name brings up a second player who founds that clan; the Device is
        // disposed when the using block ends.
        using (Other(Unique("Ann"), clan))
        {
            Home(Unique("Ben"));
            PopupClanCreateController finder = Finder();
            Until(() => Engine.Show().Contains("poolClanSuggest/m_CellPrefab(Clone)/nameCLan/nameCLan: " + clan), "suggested");
            finder.TabOnclick(2);
            // Substring(3) drops the first three characters of the unique name, so the search has
            // to match a fragment, not only the whole name.
            finder.nameFind.text = clan.Substring(3);
            finder.SearchClanClick();
            Until(() => Engine.Show().Contains("poolClanFind/m_CellPrefab(Clone)/nameCLan/nameCLan: " + clan), "found by name");
            // Value 1 of the dropdown switches the search to ids: "abc" is refused with the
            // Bannhapkitulaso toast, and the unknown id 999999 gets the slide "No clan found.".
            finder.selectTypeSearch.value = 1;
            finder.DropDownEvent();
            finder.nameFind.text = "abc";
            finder.SearchClanClick();
            Assert.True(Toast(I2.Loc.ScriptLocalization.Bannhapkitulaso));
            finder.nameFind.text = "999999";
            finder.SearchClanClick();
            Until(() => Slide("No clan found."), "unknown id");
            finder.TabOnclick(3);
            Until(() => Engine.Show().Contains("m_TxtName/m_TxtName: " + clan), "top list");
            Assert.DoesNotContain("nameCLan/nameCLan: " + clan, Engine.Show());   // the suggested and found rows are on their tabs
        }
    }

    [Fact]
    public void J70_JoinClan()
    {
        string clan = Unique("Owl"), founder = Unique("Cat");
        using (Other(founder, clan))
        {
            Home(Unique("Dan"));
            PopupClanCreateController finder = Finder();
            // The clan id comes from the founder's server record, not from anything the client has
            // listed.
            finder.JoinClan(server.socket.Find(Id(founder)).clan.id);
            Until(() => Scene == "ClanScene" && MyClan.nameClan == clan, "in the clan");
            // Two members: the founder and this player.
            Until(() => MyClan.listMemberClan.Count == 2, "members listed");
            // A player who joins is placed at MEMBER on the server.
            Assert.Equal(CLAN_POSITION.MEMBER, Me.clanPos);
        }
    }

    [Fact]
    public void J71_CreateClan_WithoutGemsRefused()
    {
        Home(Unique("Eve"));
        PopupClanCreateController finder = Finder();
        finder.TabOnclick(1);
        finder.SelectIconClanClick();
        Popup<PopupGuildFlagClan>("PopupGuildFlag(Clone)");
        // The clicked flag item ends up as idFlag 1, checked at the end.
        Engine.Execute("call m_ItemFlag(Clone) ItemClick");
        finder.nameClan.text = Unique("Elk");
        finder.slogan.text = "Slow";
        // A new player has too few gems, so this first try ends in the toast and the scene stays.
        finder.CreateClanClick();
        Assert.True(Toast(I2.Loc.ScriptLocalization.Bankhongdukimcuonglapbang));

        // With 130 gems on both sides the asserts below expect 30 left, so creation costs 130 − 30
        // = 100 here.
        Me.gem = 130;
        UserModel.getInstance().SetGem(130);
        // The popup still holds the flag, name and slogan from the refused try, so only the
        // balance differs.
        finder.CreateClanClick();
        Until(() => Scene == "ClanScene", "clan home");
        Assert.Equal(30, UserModel.getInstance().getGem());
        Assert.Equal(30, Me.gem);
        Assert.Equal(CLAN_POSITION.LEADER, MyClan.position);
        Assert.Equal(1, MyClan.idFlag);
    }

    [Fact]
    public void J72_ClanHomeAndMembers_FromHome()
    {
        string clan = Unique("Elm");
        Found(clan);
        Reopen(1);
        ClanSceneController home = Find<ClanSceneController>();
        // "1/20" is members over the clan's maximum, with the founder alone.
        Until(() => home.numbMember.text == "1/20", "members/max");
        Assert.Equal("We roar", home.slogan.text);
        // The founder's own profile shows the id of the server record.
        Assert.Equal("ID: " + Me.id, Profile(UserModel.getInstance().userName).userId.text);
    }

    [Fact]
    public void J73_DailyCheckIn_SecondRefused()
    {
        ClanSceneController home = Found(Unique("Ivy"));
        // Waits for the member list so the clan scene has its data before the check-in.
        Until(() => MyClan.listMemberClan.Count == 1, "members");
        home.DiemDanhClick();
        // One check-in adds 100 to the clan's exp, shown out of 1000.
        Until(() => home.exp.text == "100/1000", "clan exp");
        Assert.True(MyClan.timeMuster > 0);
        home.DiemDanhClick();
        // The second check-in the same day is refused with a slide, and the server counts a single
        // muster.
        Until(() => Slide("You have checked in today."), "once a day");
        Assert.Equal(1, Me.musters);
    }

    [Fact]
    public void J74_LeaveClan_LastMemberEndsIt()
    {
        string clan = Unique("Oak");
        // A clan with only its founder; leaving goes through a confirm popup.
        Found(clan).LeaveClanClick();
        Find<PopupConfirm>().OkOnClick();
        Until(() => Scene == "GameSelectScene", "home");
        // Both sides drop the clan: the client's clan id is 0 and the server record's clan is
        // null.
        Assert.Equal(0, MyClan.clanId);
        Assert.Null(Me.clan);
        // A new raw player sends service 167 with the clan's name and gets "No clan found.", so
        // the clan itself is gone, not only the membership.
        using (Device d = Other(Unique("Gil")))
            Assert.Equal("No clan found.", K2Socket1.parse<CommonVector>(d.Ask(167, new CommonVector { aString = { clan } }, 3).data).aString[0]);
    }

    [Fact]
    public void J75_RankKickAndHandOver()
    {
        Found(Unique("Ash"));
        string a = Unique("Hal"), b = Unique("Ida");
        using (Device da = Other(a), db = Other(b))
        {
            // Each raw player sends service 153 with the clan id and asks for reply 175; Reopen(3)
            // then expects the founder and both of them.
            da.Ask(153, Num(MyClan.clanId), 175);
            db.Ask(153, Num(MyClan.clanId), 175);
            Reopen(3);
            InfoMemberClanCommon member = Profile(a);
            // DropDownEvent is called after setting the value so the save button follows the
            // change, as the assert checks.
            member.positionMember.value = CLAN_POSITION.ELDER;
            member.DropDownEvent();
            Assert.True(member.SaveBtn.activeSelf);
            member.SaveClick();
            Until(() => Toast(I2.Loc.ScriptLocalization.Daluuthongtin), "saved");
            Assert.Equal(CLAN_POSITION.ELDER, server.socket.Find(Id(a)).clanPos);

            member.KickClick();
            Find<PopupConfirm>().OkOnClick();
            // The kicked player's Device has to receive KICK_NOTIFY before the client list is
            // checked.
            da.Next(BemConstants.KICK_NOTIFY);
            Until(() => MyClan.GetMemberById(Id(a)) == null, "kicked");

            // Profile first waits for the previous member popup to close.
            member = Profile(b);
            // Giving the LEADER rank hands the clan over: the founder drops to CO_LEADER on the
            // client and on the server.
            member.positionMember.value = CLAN_POSITION.LEADER;
            member.SaveClick();
            Until(() => MyClan.position == CLAN_POSITION.CO_LEADER, "handed over");
            Assert.Equal(CLAN_POSITION.LEADER, server.socket.Find(Id(b)).clanPos);
            Assert.Equal(CLAN_POSITION.CO_LEADER, Me.clanPos);
        }
    }

    [Fact]
    public void J76_AcceptJoinRequestInClanChat()
    {
        ClanSceneController home = Found(Unique("Yew"));
        // With typeJoin 1 on the server's clan, service 153 answers the raw player with the
        // request-sent message under 3 instead of adding them.
        Me.clan.typeJoin = 1;
        string name = Unique("Kit");
        using (Device d = Other(name))
        {
            Assert.Equal("Your request was sent to the clan.", K2Socket1.parse<CommonVector>(d.Ask(153, Num(MyClan.clanId), 3).data).aString[0]);
            home.ChatClick();
            Until(() => Engine.Show().Contains("m_ClanChat/m_TxtChat/m_TxtChat: " + name + " asks to join the clan."), "request shown");
            // Calls AcceptOrReject with 1 on the request row; the player then receives reply 175
            // carrying this clan's id.
            Engine.Execute("call m_PoolChat/m_CellPrefab(Clone)/m_ClanChat AcceptOrReject 1");
            Assert.Equal(MyClan.clanId, K2Socket1.parse<ProtoClan>(d.Next(175).data).id);
            Until(() => MyClan.listMemberClan.Count == 2, "member added");
        }
    }

    [Fact]
    public void J77_InvitePlayer_MemberOfAnotherClanRefused()
    {
        Found(Unique("Elm"));
        string free = Unique("Lou"), taken = Unique("Max");
        using (Device df = Other(free), dt = Other(taken, Unique("Bee")))
        {
            // The player taken was brought up with a clan of their own, so the invite is refused
            // by name.
            Invite(taken);
            Until(() => Slide(taken + " is already in a clan."), "refused");
            // Object.Destroy only takes effect at the end of a frame, hence Engine.Frame, so the
            // next Invite finds a new InfoPlayerCommon and not the old one.
            Object.Destroy(GameObject.Find("InfoPlayerCommon"));
            Engine.Frame();
            Invite(free);
            // The invited player's notice carries the clan id as its first number and the
            // inviter's name as its first string.
            CommonVector invite = K2Socket1.parse<CommonVector>(df.Next(BemConstants.INVITE_JOIN_CLAN_NOTIFY).data);
            Assert.Equal(MyClan.clanId, invite.aNumber[0]);
            Assert.Equal(UserModel.getInstance().userName, invite.aString[0]);
        }
    }

    // the invite button of a player's profile, once the profile is there
    void Invite(string name)
    {
        // Opens any player's profile by id and waits for the name, since the popup can show before
        // its data.
        Util.ShowInfoUserCommon(Id(name));
        InfoPlayerCommonController profile = Popup<InfoPlayerCommonController>("InfoPlayerCommon");
        Until(() => profile.screenName.text == name, "profile");
        profile.InviteJoinCLan();
    }

    [Fact]
    public void J78_ReceiveInvitationAndAccept()
    {
        string clan = Unique("Elk");
        using (Device leader = Other(Unique("Ned"), clan))
        {
            Home(Unique("Pia"));
            // The leader's Device sends service 178 with this player's id; the client then shows a
            // PopupNotifyDown whose OK leads into the clan.
            leader.Ask(178, Num(UserModel.getInstance().userId), 178);
            Until(() => Find<PopupNotifyDown>() != null, "invitation shown");
            Find<PopupNotifyDown>().OkOnClick();
            Until(() => Scene == "ClanScene" && Find<ClanSceneController>().nameClan.text == clan, "clan home");
            Assert.Equal(clan, Me.clan.name);
        }
    }

    [Fact]
    public void J79_SettingsRenameAndRanking_BadTrophiesRefused()
    {
        ClanSceneController home = Found(Unique("Ray"));
        home.SettingClick();
        PopupSettingClan settings = Popup<PopupSettingClan>("PopupSettingClan(Clone)");
        Until(() => settings.slogan.text == "We roar", "settings filled");
        // Join type 1 with a non-numeric trophy limit is refused by toast; with "50" the save goes
        // through and the server record holds both values.
        settings.typeJoin.value = 1;
        settings.cupJoin.text = "x";
        settings.SaveClick();
        Assert.True(Toast(I2.Loc.ScriptLocalization.Bannhapkitulaso));
        settings.cupJoin.text = "50";
        settings.slogan.text = "Ask first";
        settings.SaveClick();
        Until(() => home.slogan.text == "Ask first", "saved");
        Assert.Equal(1, Me.clan.typeJoin);
        Assert.Equal(50, Me.clan.cupJoin);
        string name = Unique("Rex");
        settings.nameClan.text = name;
        settings.RenameClick();
        Until(() => home.nameClan.text == name, "renamed");
        settings.CloseClick();
        // Closing the settings leaves the clan's home panel showing.
        Assert.True(home.homePanel.activeSelf);

        home.RankClick();
        PopupRankTopClan rank = Popup<PopupRankTopClan>("PopupRankTopClan(Clone)");
        // An empty myRank means the ranking has not been filled yet.
        Until(() => rank.myRank.text != "", "ranked");
        // The top list shows the clan under its new name.
        Assert.Contains("m_TxtName/m_TxtName: " + name, Engine.Show());
    }

    // the war map from the activities (J80) of a clan's founder
    MapWarClanSceneController WarMap()
    {
        // Every call founds a new clan for a new player, then goes back home to reach the
        // activities.
        Found(Unique("War"));
        Find<ClanSceneController>().BackClick();
        Until(() => Find<GameSelectScene>() != null, "home");
        Find<GameSelectScene>().ActionBtnClick();
        Until(() => Find<GroupItemActionController>() != null, "activities");
        // The fourth card, the one J88 lists last, opens the war map.
        Engine.Execute("call listItem[3] JoinClick");
        // Waits for gate 1's label so the gates are drawn before Gate is used.
        Until(() => Scene == "MapWarClanScene" && Engine.Show().Contains("gate1/name_gate_txt/name_gate_txt: Gate 1-1"), "war map");
        return Find<MapWarClanSceneController>();
    }

    PopupInfoGateController Gate(int gate)
    {
        // Gate labels read "Gate 1-n"; the popup's title is matched too, so a preview of another
        // gate is not taken for this one.
        Until(() => Engine.Show().Contains("gate" + gate + "/name_gate_txt/name_gate_txt: Gate 1-" + gate), "gate shown");
        Engine.Execute("call gate" + gate + " ItemClick");
        Until(() => Find<PopupInfoGateController>() != null && Find<PopupInfoGateController>().title.text == "Gate 1-" + gate, "gate preview");
        return Find<PopupInfoGateController>();
    }

    [Fact]
    public void J80_J81_WarMapAndGatePreview()
    {
        WarMap();
        // Entering the map fills the war's time in the client model.
        Assert.True(UserModel.getInstance().warClan.timeWarClan > 0);
        PopupInfoGateController gate = Gate(2);
        Assert.Contains("panelRewardVIP/ItemReward(Clone)/m_TxtQty/m_TxtQty: 50", Engine.Show());
        // A new clan shows 0 here.
        Assert.Equal("0", gate.xh_txt.text);
    }

    [Fact]
    public void J82_J83_J84_JoinGateChatAndSearch()
    {
        WarMap();
        Gate(1).JoinGate();
        Until(() => Scene == "RoomWarClanScene", "war room");
        RoomWarClanSceneController room = Find<RoomWarClanSceneController>();
        Until(() => room.nameRoom.text == "Gate 1-1" && room.nameGuild_txt.text == MyClan.nameClan, "room header");
        // Joining Gate 1-1 puts the server record in room 11.
        Assert.Equal(11, Me.warRoom);
        room.inputChat.text = "Go!";
        room.ChatClick();
        Until(() => Engine.Show().Contains("layoutChat/m_CellPrefab(Clone)/contentChat/contentChat: Go!"), "chat row");

        room.MatchBattleClick();
        // The match search sets warSearching on the server, and closing the panel has to clear it.
        Until(() => Find<PanelSearchWarClan>() != null && Me.warSearching, "searching");
        Find<PanelSearchWarClan>().close();
        Until(() => Find<PanelSearchWarClan>() == null && !Me.warSearching, "search cancelled");

        room.BackClick();
        Until(() => Scene == "MapWarClanScene", "map again");
        Gate(2).JoinGate();
        // Joining a second gate while in one asks for confirmation first; the test ends at that
        // popup.
        Until(() => Find<PopupConfirm>() != null, "change of gate confirmed first");
    }

    [Fact]
    public void J85_J86_MemberStatisticsAndPersonalRanking()
    {
        MapWarClanSceneController map = WarMap();
        // Sets the room and score on the server so the statistics and the ranking both have a
        // known row with score 40.
        Me.warRoom = 12;
        Me.warScore = 40;
        map.StatisticalClick();
        Until(() => Engine.Show().Contains("PopupStatisticalWarClan(Clone)/verPoolGr/verPoolGr/m_CellPrefab(Clone)/score_txt/score_txt: 40"), "statistics");
        map.RankClick();
        PopupRankWarClanController rank = Find<PopupRankWarClanController>();
        Until(() => rank.myRank.gameObject.activeSelf && Engine.Show().Contains("myRank/myRank/score_txt/score_txt: 40"), "own rank");
    }

    [Fact]
    public void J87_HandOutWarReward()
    {
        Found(Unique("Gem"));
        string name = Unique("Vic");
        using (Device d = Other(name))
        {
            d.Ask(153, Num(MyClan.clanId), 175);
            GameServer.PlayerData member = server.socket.Find(Id(name));
            // The member's gems are read before the reward so the gain can be compared exactly.
            long gems = member.gem;
            Reopen(2);
            Profile(name).GiveClick();
            // The gift popup lists 3 of 3 rewards left; one give lowers it to 2/3 and adds VIP_GEM
            // to the member's server gems.
            Until(() => Engine.Show().Contains("status/status: " + I2.Loc.ScriptLocalization.Soluong + "3/3"), "rewards listed");
            Engine.Execute("call PopupGiftWarClan(Clone)/layoutReward/m_CellPrefab(Clone) GiveClick");
            Until(() => Engine.Show().Contains("status/status: " + I2.Loc.ScriptLocalization.Soluong + "2/3"), "given");
            Assert.Equal(gems + GameServer.SocketServer.VIP_GEM, member.gem);
            // InfoGift lists who received the reward, here the member by name.
            Engine.Execute("call PopupGiftWarClan(Clone)/layoutReward/m_CellPrefab(Clone) InfoGift");
            Until(() => Engine.Show().Contains("PopupStatisticaGiftlWarClan(Clone)/verPoolGr/verPoolGr/m_CellPrefab(Clone)/nameClan_txt/nameClan_txt: " + name), "who got it");
        }
    }

    [Fact]
    public void ClanRules_NamesRanksAndLeaving()
    {
        string clan = Unique("Ape"), lead = Unique("Ali"), elder = Unique("Bo"), plain = Unique("Cy");
        using (Device dl = Other(lead, clan), de = Other(elder), dp = Other(plain))
        {
            int id = server.socket.Find(Id(lead)).clan.id;
            // The elder gets the creation price so the refusal comes from the name, not the gems;
            // the name is sent upper-case, so the check ignores case.
            server.socket.Find(Id(elder)).gem += BombConstant.COST_GEM_CREATE_CLAN;
            Assert.Equal("That clan name is taken.", Said(de, 150, new CommonVector { aNumber = { 1 }, aString = { clan.ToUpper(), "x" } }));
            // The lead cannot join a clan while already in one.
            Assert.Equal("You are already in a clan.", Said(dl, 153, Num(id)));
            // Service 151 from the leader with numbers 0, 10 and 2 sets the trophy limit of 10
            // that the next refusal names.
            dl.Ask(151, new CommonVector { aNumber = { 0, 10, 2 }, aString = { "s" } }, 175);
            Assert.Equal("The clan asks for 10 trophies.", Said(de, 153, Num(id)));
            // Both get exactly 10 trophies, enough to pass that limit.
            server.socket.Find(Id(elder)).trophy = server.socket.Find(Id(plain)).trophy = 10;
            de.Ask(153, Num(id), 175);
            dp.Ask(153, Num(id), 175);
            // The leader raises the elder to ELDER through service 170 before the rank rules are
            // tried.
            dl.Ask(170, new CommonVector { aNumber = { Id(elder), CLAN_POSITION.ELDER } });
            // An elder can neither remove nor re-rank a plain member, and a plain member can
            // neither change the clan through 155 nor give a reward through 182.
            Assert.Equal("You cannot remove this member.", Said(de, 154, Num(Id(plain))));
            Assert.Equal("You cannot give this rank.", Said(de, 170, new CommonVector { aNumber = { Id(plain), CLAN_POSITION.MEMBER } }));
            Assert.Equal("Only the clan's leaders may change it.", Said(dp, 155, new CommonVector { aString = { "Mine" } }));
            Assert.Equal("This reward cannot be given.", Said(dp, 182, new CommonVector { aNumber = { Id(elder), 2 } }));

            dl.Ask(169);   // the leader leaves: the highest member leads
            Assert.Equal(CLAN_POSITION.LEADER, server.socket.Find(Id(elder)).clanPos);
            de.Ask(169);
            dp.Ask(169);   // the last one out ends the clan
            // The lead, no longer a member, now gets "No such clan." rather than "You are already
            // in a clan.".
            Assert.Equal("No such clan.", Said(dl, 153, Num(id)));
        }
    }

    [Fact]
    public void WarRules_GatesScoresAndSearch()
    {
        string a = Unique("Dov"), b = Unique("Eli"), c = Unique("Fay");
        // Two players with clans of their own and a third with none.
        using (Device da = Other(a, Unique("Red")), db = Other(b, Unique("Blu")), dc = Other(c))
        {
            Assert.Equal("Join a clan to take part in the clan war.", Said(dc, 221, Num(21)));
            // Gate 24 does not exist while 21 does, and service 228 needs the gate joined first.
            Assert.Equal("No such gate.", Said(da, 221, Num(24)));
            Assert.Equal("Join this gate first.", Said(da, 228, Num(21)));
            da.Ask(221, Num(21));
            db.Ask(221, Num(21));
            server.socket.Find(Id(a)).warScore = 5;
            server.socket.Find(Id(b)).warScore = 9;
            // With scores 5 and 9 set, service 223 returns rows whose first strings come as "2"
            // then "1", the second row carrying 9 as its first number.
            ListCommonVector clans = K2Socket1.parse<ListCommonVector>(da.Ask(223, Num(21)).data);
            Assert.Equal(new[] { "2", "1" }, new[] { clans.aVector[0].aString[0], clans.aVector[1].aString[0] });
            Assert.Equal(9, clans.aVector[1].aNumber[0]);
            da.Ask(228, Num(21));   // searching; a player of another clan searching in the gate makes a battle
            db.Ask(228, Num(21), BemConstants.MAP_DATA);
            Assert.Equal(Id(a), K2Socket1.parse<ProtoInitTable>(da.Next(BemConstants.MAP_DATA).data).aUnitAdd[0].id);
            // Once the battle is made, the searching flag is cleared on the server.
            Assert.False(server.socket.Find(Id(a)).warSearching);
            da.Ask(221, Num(22));   // another gate: the score starts again
            Assert.Equal(0, server.socket.Find(Id(a)).warScore);
            // After moving to gate 22, chatting in gate 21 is refused.
            Assert.Equal("Join the gate to chat in it.", Said(da, 227, new CommonVector { aNumber = { 21, 0 }, aString = { "hi" } }));
        }
    }

    /// <summary>
    /// Sends the service with v and returns the first string of the SLIDE_MSG reply, the form in
    /// which the server words its refusals.
    /// </summary>
    string Said(Device d, int service, CommonVector v) => K2Socket1.parse<CommonVector>(d.Ask(service, v, BemConstants.SLIDE_MSG).data).aString[0];

    /// <summary>
    /// Wraps one number, the shape the id-taking clan and war services here expect.
    /// </summary>
    static CommonVector Num(long n) => new CommonVector { aNumber = { n } };
}
