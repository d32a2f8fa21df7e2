// The chat and friends jobs (J58, J60, J61, J63-J67) through the game's own popups, another player on a raw device,
// then the stand-in server's rules they rest on.
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class SocialJobTests : ClientTests
{
    /// <summary>
    /// Hands the shared server fixture to the base class, so every test here runs against the same
    /// server and reads or changes its player records directly.
    /// </summary>
    public SocialJobTests(LobbyServer fixture) : base(fixture) { }

    /// <summary>
    /// Looks up the server's record of whoever is logged in on the client, by the client's userId;
    /// tests read this record and also write to it to set up a state without going through the UI.
    /// </summary>
    GameServer.PlayerData Me() => server.socket.Find(UserModel.getInstance().userId);

    // another player online on a device (its first character made)
    Device Online(string name, out GameServer.PlayerData p)
    {
        // Registers the account, opens a device for it and sends request 50 with an empty vector
        // before looking up the record; the record goes out through p so callers can change that
        // player's gold, items or partner directly on the server.
        GameServer.Account a = Player(name);
        var device = new Device(server, a);
        device.Ask(50, new CommonVector());
        p = server.socket.Find(a.userId);
        return device;
    }

    /// <summary>
    /// Writes the friendship into both records on the server without any request or accept step, so
    /// the client only learns of it after it refreshes its list, as J64 and J67 do with
    /// getAllFriend.
    /// </summary>
    void MakeFriends(GameServer.PlayerData a, GameServer.PlayerData b)
    {
        a.friends.Add(b.id);
        b.friends.Add(a.id);
    }

    // J66 entry: a world chat line of that player, tapped
    InfoPlayerCommonController TapChatLine(GameSelectScene home, string line)
    {
        home.Chat();
        // For each Text showing the line, walks up its parents and returns the first one named as
        // a pool row; a Text with other text stops the walk at once, because the loop condition
        // also tests t.text.
        System.Func<Transform> row = () =>
        {
            foreach (UnityEngine.UI.Text t in Object.FindObjectsOfType<UnityEngine.UI.Text>())
                for (Transform x = t.transform; x != null && t.text == line; x = x.parent)
                    if (x.name == "m_CellPrefab(Clone)") return x;   // a row of the pool, not its size template
            return null;
        };
        // The row is searched again after the wait instead of being kept, so the click goes to
        // whichever row shows the line at that moment.
        Until(() => row() != null, "line shown");
        row().GetComponent<ItemChat>().onClick();
        InfoPlayerCommonController info = Popup<InfoPlayerCommonController>("InfoPlayerCommon");
        // An empty userId label means the profile reply has not arrived yet, so the controller is
        // returned only once it is filled in.
        Until(() => info.userId.text != "", "profile");
        return info;
    }

    [Fact]
    public void J58_WorldChat_LoudspeakerSpent_Cooldown()
    {
        // The loudspeaker is given through a server command before login, so the client's first
        // view of the inventory already counts one.
        string name = Unique("Wen");
        Player(name);
        server.socket.Command("give " + name + "|" + ItemConsumeModel.LOA + "|1");
        LoginAs(name);
        Home().Chat();
        PopupChat chat = Popup<PopupChat>("PopupChat(Clone)");
        Until(() => Engine.Show().Contains("m_TxtLoa: 1"), "one loudspeaker");
        Engine.Execute("set m_InputField hello all");
        chat.onSend();
        Until(() => MiniModel.Instance.lstChatWorld.Any(c => c.message == "hello all"), "line back");
        // The server count must drop to zero as soon as the line has come back, and the label must
        // follow it.
        Assert.Equal(0, Me().items[ItemConsumeModel.LOA]);
        Until(() => Engine.Show().Contains("m_TxtLoa: 0"), "spent");

        // A second line sent straight after the first must be refused with a toast; it is checked
        // at once, with no wait.
        Engine.Execute("set m_InputField too soon");
        chat.onSend();
        Assert.Contains(Object.FindObjectsOfType<Toast>(), t => t.msg.StartsWith(I2.Loc.ScriptLocalization.Haydoi));
    }

    [Fact]
    public void J59_ClanChat_ReadAndSend()
    {
        GameSelectScene home = Home(Unique("Cla"));
        using (Device mate = Online(Unique("Mat"), out GameServer.PlayerData m))
        {
            // The mate gets exactly the gems a clan costs; request 150 then waits for reply 175
            // before the clan is read from m.clan.
            m.gem = BombConstant.COST_GEM_CREATE_CLAN;   // the mate founds a clan and this player joins it
            mate.Ask(150, new CommonVector { aNumber = { 1 }, aString = { Unique("Clan"), "" } }, 175);
            Game.GetInstance().session.JoinClan(m.clan.id);
            // Both sides must agree: the server record points at the mate's clan object and the
            // client's model holds the same clan id.
            Until(() => Me().clan == m.clan && UserModel.getInstance().clan.clanId == m.clan.id, "in the mate's clan");
            mate.Ask(160, new CommonVector { aNumber = { 0 }, aString = { "muster at eight" } });
            home.Chat();
            PopupChat chat = Popup<PopupChat>("PopupChat(Clone)");
            chat.tabOnClick(PopupChat.TAB_CLAN);
            Until(() => MiniModel.Instance.lstChatClan.Any(c => c.message == "muster at eight" && c.userId == m.id), "mate's line");
            Engine.Execute("set m_InputField on my way");
            chat.onSend();
            Until(() => MiniModel.Instance.lstChatClan.Any(c => c.message == "on my way"), "own line back");
            // The dump's row paths tell lines apart: m_ChatOther for the mate's line, m_ChatMe for
            // this player's own.
            string rows = Engine.Show();   // ordinary lines: the mate's on the other side, this player's own, not notices
            Assert.Contains("m_CellPrefab(Clone)/m_ChatOther/m_ChatOther/m_TxtChat/m_TxtChat: muster at eight", rows);
            Assert.Contains("m_CellPrefab(Clone)/m_ChatMe/m_ChatMe/m_TxtChat/m_TxtChat: on my way", rows);
            // The mate fetches the clan list itself, which shows the server stored this player's
            // line and not only echoed it to the sender.
            Assert.Contains(K2Socket1.parse<ProtoListChat>(mate.Ask(159, new CommonVector { aNumber = { 0 } }).data).aChat, c => c.message == "on my way");
        }
    }

    [Fact]
    public void J60_AdminChat_KeptAndAnswered()
    {
        string name = Unique("Ada");
        // A fresh account registry must not give its first new account the admin id.
        Assert.NotEqual(GameServer.SocketServer.ADMIN_ID, new GameServer.Accounts().Register(name, "pw").userId);   // not even a new server's first player
        Home(name).Chat();
        PopupChat chat = Popup<PopupChat>("PopupChat(Clone)");
        chat.tabOnClick(PopupChat.TAB_ADMIN);
        // A new player's admin tab starts with exactly one line, the welcome.
        Until(() => MiniModel.Instance.lstChatAdmin.Count == 1, "welcome");
        Engine.Execute("set m_InputField my bomb is stuck");
        chat.onSend();
        Until(() => Me().support.Any(c => c.message == "my bomb is stuck"), "sent");
        Assert.Equal("answered", server.socket.Command("answer " + name + "|We look into it"));

        // The refresh is called by hand so the test need not wait the full interval.
        Game.GetInstance().session.chatAdminList();   // the 60 s refresh
        Until(() => MiniModel.Instance.lstChatAdmin.Any(c => c.message == "We look into it" && c.userId == 1), "answer shown");
        // Three lines: the welcome, the player's question and the answer, which arrives with
        // userId 1.
        Assert.Equal(3, MiniModel.Instance.lstChatAdmin.Count);
    }

    [Fact]
    public void J61_RoomChat_BothWays()
    {
        GameSelectScene home = Home(Unique("Ros"));
        home.playMode(RoomModel.TEAM);
        Until(() => Find<PanelRoom>() != null, "room");
        using (Device mate = Online(Unique("Max"), out GameServer.PlayerData m))
        {
            // The mate joins this player's room through the team id held on the server.
            mate.Ask(21, new CommonVector { aNumber = { Me().team.id } });
            Find<PanelRoom>().ChatClick();
            PopupChat chat = Popup<PopupChat>("PopupChat(Clone)");
            // The mate's request runs on another thread because its reply is only read after this
            // player has sent a line; the result's second string must then be that line.
            var heard = System.Threading.Tasks.Task.Run(() => mate.Ask(38, new CommonVector { aString = { "go" } }));
            Until(() => MiniModel.Instance.lstChatRoom.Any(c => c.message == "go" && c.userId == m.id), "mate's line");
            Engine.Execute("set m_InputField ready?");
            chat.onSend();
            Assert.Equal("ready?", K2Socket1.parse<CommonVector>(heard.Result.data).aString[1]);
        }
    }

    [Fact]
    public void J63_FriendRequestAccepted_ThenDeleted()
    {
        GameSelectScene home = Home(Unique("Fay"));
        using (Device bob = Online(Unique("Bo"), out GameServer.PlayerData b))
        {
            // Bob sends request 81 with this player's id, the same request J65 expects to be
            // blocked.
            bob.Ask(81, new CommonVector { aNumber = { UserModel.getInstance().userId } });
            home.Friend();
            FriendController friends = Popup<FriendController>("FriendsPopup(Clone)");
            friends.TabOnClick(FriendController.TAB_REQUEST);
            // The invite row shows the name in one of two labels, depending on whether style_1 is
            // active.
            Until(() => Find<ItemFriendInvite>() != null && (Find<ItemFriendInvite>().style_1.activeSelf ? Find<ItemFriendInvite>().nameFriend_1 : Find<ItemFriendInvite>().nameFriend_2).text == b.name, "request row");
            Find<ItemFriendInvite>().AddFriendClick();
            // Accepting is checked from both sides: bob must receive service 88, and the client's
            // friend list must then hold bob.
            bob.Next(88);
            Until(() => UserModel.getInstance().friendUser.GetFiendById(b.id) != null, "friend");

            friends.TabOnClick(FriendController.TAB_FRIEND);
            Find<ItemFriendInvite>().DeleteClick();
            Until(() => UserModel.getInstance().friendUser.GetFiendById(b.id) == null, "deleted");
            // Deleting on the client must also empty the other player's list on the server.
            Assert.Empty(b.friends);
        }
    }

    [Fact]
    public void J64_J66_ProfileFromChat_AddFriend_PartnerShown()
    {
        GameSelectScene home = Home(Unique("Pam"));
        string line = Unique("hi ");
        using (Device rob = Online(Unique("Rob"), out GameServer.PlayerData r))
        using (Online(Unique("Tess"), out GameServer.PlayerData partner))
        {
            // Rob gets one loudspeaker so his line reaches world chat, and his partner is set
            // directly so the profile later has a couple to show.
            r.items[ItemConsumeModel.LOA] = 1;
            r.partner = partner.id;
            rob.Ask(94, new CommonVector { aNumber = { 0 }, aString = { line } });
            InfoPlayerCommonController info = TapChatLine(home, line);
            Assert.Equal(r.name, info.screenName.text);
            Assert.True(info.AddFriendBtn.activeSelf);
            info.AddFriendOnClick();
            // The expected toast is the localized prefix, then Rob's name wrapped in green colour
            // markup, then an exclamation mark.
            Until(() => Toast(I2.Loc.ScriptLocalization.Loimoiketbanduocguitoi + Util.StringColor(r.name, "green") + "!"), "request sent");
            Assert.Contains(Me().id, r.requests);

            // Friendship is set on the server and the client list refreshed, after which the
            // profile is fetched again so the panel redraws in its friend state.
            MakeFriends(Me(), r);
            Game.GetInstance().session.getAllFriend();
            Until(() => UserModel.getInstance().friendUser.GetFiendById(r.id) != null, "friends");
            Game.GetInstance().session.GetHistoryPlayer(r.id);   // the profile again
            Until(() => info.giveAGiftPanel.activeSelf && info.relationshipBtn.activeSelf, "a friend's profile with a partner");
            info.RelationshipClick();
            Until(() => info.relationshipPanel.GetComponent<InfoCoupleController>() != null && Engine.Show().Contains(partner.name), "partner panel");
        }
    }

    [Fact]
    public void J67_GiftProposeAnswerDivorceReport()
    {
        GameSelectScene home = Home(Unique("Gia"));
        string line = Unique("gift me ");
        using (Device dan = Online(Unique("Dan"), out GameServer.PlayerData d))
        {
            GameServer.PlayerData me = Me();
            MakeFriends(me, d);
            d.items[ItemConsumeModel.LOA] = 1;
            dan.Ask(94, new CommonVector { aNumber = { 0 }, aString = { line } });
            Game.GetInstance().session.getAllFriend();
            Until(() => UserModel.getInstance().friendUser.GetFiendById(d.id) != null, "friends");
            InfoPlayerCommonController info = TapChatLine(home, line);

            info.GiveAGiftClick();
            PopupGiveAGift gift = Popup<PopupGiveAGift>("PopupGiveAGift(Clone)");
            // Gift option 2, five of them, must bring intimacy to 20000 and leave 1000 gold, on
            // the server and in the client model alike.
            gift.onChooseGift(2);
            Engine.Execute("set m_IpNumber 5");
            gift.onGive();
            Until(() => info.labelPointIntimate.text == "20000", "intimacy");
            Assert.Equal(1000, me.gold);
            Assert.Equal(1000, UserModel.getInstance().getGold());

            info.MarriesClick();
            PopupMarries marries = Popup<PopupMarries>("PopupMarries(Clone)");
            Engine.Execute("set m_IpMessage be mine");
            marries.onPropose();
            // The proposal forwarded to Dan carries the proposer's name and message; its second
            // number is sent back unchanged in the answer.
            CommonVector proposal = K2Socket1.parse<CommonVector>(dan.Next(184).data);
            Until(() => UserModel.getInstance().getGem() == 10, "ring paid");
            Assert.Equal(new[] { me.name, "be mine" }, proposal.aString);
            // A leading 1 accepts; the rules test refuses with 0.
            dan.Ask(119, new CommonVector { aNumber = { 1, me.id, proposal.aNumber[1] } });
            // The points title switching to the couple label marks the marriage on the client.
            Until(() => info.labelTitlePoint.text == I2.Loc.ScriptLocalization.Diemcapdoi, "married");
            Assert.True(info.lyHonBtn.activeSelf);

            // On a married profile the marry button leads to a confirm, and accepting it divorces:
            // the marry button shows again and Dan's record loses its partner.
            info.MarriesClick();
            Popup<PopupConfirm>("PopupConfirm(Clone)").OkOnClick();
            Until(() => info.marriesBtn.activeSelf, "divorced");
            Assert.Equal(0, d.partner);

            info.reportClick();
            PopupReport report = Popup<PopupReport>("PopupReport(Clone)");
            report.onChooseOption(1);
            Engine.Execute("set m_IpFeedback cheats");
            report.onSend();
            // The server's reports command must list reporter, reported player, reason number and
            // text in this form.
            Until(() => server.socket.Command("reports").Contains(me.name + " reported " + d.name + ", reason 1: cheats"), "reported");
        }
    }

    [Fact]
    public void J67_ProposalReceived_AcceptedInItsConfirm()
    {
        Home(Unique("Eve"));
        using (Device ian = Online(Unique("Ian"), out GameServer.PlayerData i))
        {
            GameServer.PlayerData me = Me();
            MakeFriends(me, i);
            // Intimacy is set on both sides to 20000, the level below which the rules test shows a
            // proposal is refused.
            me.intimacy[i.id] = i.intimacy[me.id] = 20000;
            ian.Ask(184, new CommonVector { aNumber = { me.id, 1 }, aString = { "please" } });
            Until(() => Engine.Show().Contains("please"), "proposal shown");
            Popup<PopupConfirm>("PopupConfirm(Clone)").OkOnClick();
            Until(() => me.partner == i.id && i.partner == me.id, "married");
            // The friend entry is read with ?. because it may be missing while the list reloads.
            Until(() => UserModel.getInstance().friendUser.GetFiendById(i.id)?.sttRelationship == 1, "list says married");
        }
    }

    [Fact]
    public void J65_BlockFriendRequests()
    {
        Home(Unique("Lo")).showSetting();
        // Locking must be saved both in PlayerPrefs and in the server record's lockFriend.
        Find<HistoryPlayer>().LockAddFriend();
        Until(() => PlayerPrefs.GetInt("LockAddFriend", 0) == 1, "locked");
        Assert.Equal(1, Me().lockFriend);
        // After the lock, a friend request from another player leaves the request list empty.
        using (Device asker = Online(Unique("Ask"), out _))
            asker.Ask(81, new CommonVector { aNumber = { UserModel.getInstance().userId } });
        Assert.Empty(Me().requests);
    }

    [Fact]
    public void Rules_LoudspeakerGiftsMarriageCostAndRefuse()
    {
        using (Device a = Online(Unique("Ann"), out GameServer.PlayerData pa))
        using (Device b = Online(Unique("Ben"), out GameServer.PlayerData pb))
        {
            // Returns the first string of a SLIDE_MSG reply and an empty string for any other
            // reply, so a wrong kind of reply fails the Contains checks below.
            string Slide(Action r) => r.service == BemConstants.SLIDE_MSG ? K2Socket1.parse<CommonVector>(r.data).aString[0] : "";
            // Without a loudspeaker the line must be missing from the list returned in reply 93.
            Assert.Empty(K2Socket1.parse<ProtoListChat>(a.Ask(94, new CommonVector { aNumber = { 0 }, aString = { "x" } }, 93).data).aChat.FindAll(c => c.message == "x"));   // no loudspeaker
            // A gift to someone who is not a friend is refused with a message about friends.
            Assert.Contains("friend", Slide(a.Ask(98, new CommonVector { aNumber = { pb.id, 1, 1 } }, BemConstants.SLIDE_MSG)));
            MakeFriends(pa, pb);
            // Twenty-one of gift 1 is more than Ann's gold allows.
            Assert.Contains("Not enough gold", Slide(a.Ask(98, new CommonVector { aNumber = { pb.id, 1, 21 } }, BemConstants.SLIDE_MSG)));
            // Three of gift 3 give 18000 intimacy, reflected in the reply, Ann's gold and Ben's
            // record.
            Assert.Equal(18000, K2Socket1.parse<CommonVector>(a.Ask(98, new CommonVector { aNumber = { pb.id, 3, 3 } }).data).aNumber[0]);
            Assert.Equal(1100, pa.gold);
            Assert.Equal(18000, pb.intimacy[pa.id]);
            // At 18000 a proposal is refused, and the message names the 20000 needed.
            Assert.Contains("20000", Slide(a.Ask(184, new CommonVector { aNumber = { pb.id, 1 } }, BemConstants.SLIDE_MSG)));

            // One more gift lifts intimacy enough; then ring 3 is refused for gems, while ring 2
            // takes all of Ann's gems.
            a.Ask(98, new CommonVector { aNumber = { pb.id, 1, 1 } });
            Assert.Contains("gems", Slide(a.Ask(184, new CommonVector { aNumber = { pb.id, 3 } }, BemConstants.SLIDE_MSG)));
            a.Ask(184, new CommonVector { aNumber = { pb.id, 2 } });
            Assert.Equal(0, pa.gem);
            // Refusing hands back 20 gems and leaves Ann unmarried.
            b.Ask(119, new CommonVector { aNumber = { 0, pa.id, 20 } });   // refused: the ring's gems back
            Assert.Equal(20, pa.gem);
            Assert.Equal(0, pa.partner);

            // Removing the friend clears Ben's friends and his intimacy entries too.
            a.Ask(85, new CommonVector { aNumber = { pb.id } });
            Assert.Empty(pb.friends);
            Assert.Empty(pb.intimacy);
        }
    }

    [Fact]
    public void Rules_FacebookInvitesCountedOnce_RewardOpensAtFive()
    {
        using (Device a = Online(Unique("Fb"), out GameServer.PlayerData p))
        {
            // Request 92 with the string none returns no users.
            Assert.Empty(K2Socket1.parse<ProtoListUser>(a.Ask(92, new CommonVector { aString = { "none" } }).data).aUser);
            // The repeated f1 is counted once, so two invites are counted and the second number is
            // still 0.
            Assert.Equal(new long[] { 2, 0 }, K2Socket1.parse<CommonVector>(a.Ask(243, new CommonVector { aString = { "f1", "f2", "f1" } }, 242).data).aNumber);
            // Claiming before five invites gives a slide message instead of reply 242.
            Assert.Equal(BemConstants.SLIDE_MSG, a.Ask(244, GameServer.SocketServer.Num(1), BemConstants.SLIDE_MSG).service);
            a.Ask(243, new CommonVector { aString = { "f3", "f4", "f5" } }, 242);
            // With f3 to f5 the count reaches five, the claim answers 5 and 2, and Ann ends with
            // 30 gems.
            Assert.Equal(new long[] { 5, 2 }, K2Socket1.parse<CommonVector>(a.Ask(244, GameServer.SocketServer.Num(1), 242).data).aNumber);
            Assert.Equal(30, p.gem);
        }
    }
}
