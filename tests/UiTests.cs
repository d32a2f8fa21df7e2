using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

// List pools and the confirm box, through the first commit's screens that use them.
public class UiTests
{
    public UiTests()
    {
        ClientTests.NewStart();
        new GameObject("Canvas");
        new GameObject("CanvasPopup");
    }

    static byte[] Bytes(object o)
    {
        var ms = new MemoryStream();
        new PbMethodSerializer().Serialize(ms, o);
        return ms.ToArray();
    }

    static byte[] Users(params string[] names)
    {
        var list = new ProtoListUser();
        foreach (string n in names)
            list.aUser.Add(new ProtoUser { id = n[0], name = n, lvl = 3, online = 1 });
        return Bytes(list);
    }

    // the items shown: copies of the item prefab
    static List<T> Shown<T>(Transform list) where T : Component =>
        list.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.EndsWith("(Clone)")).Select(t => t.GetComponent<T>()).ToList();

    [Fact]
    public void PoolsMakeOneItemPerModelAndKeepOnlyTheNewList()
    {
        new GameObject("NetController").AddComponent<NetController>();
        // PoolingBase: the friend list (84, kept in UserModel by Game), then the players a search found
        var popup = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/RoomScene/PopupInviteBattle"))).GetComponent<PopupInviteBattle>();
        Game.GetInstance().ProcessKEvent(k2gs.KEvent.EVENT_GET_ALL_FRIEND, Users("ann", "bob", "cid"));
        Assert.Equal(new[] { "ann", "bob", "cid" }, Shown<ItemFriendInvite>(popup.layoutRectFriend).Select(r => (r.style_1.activeSelf ? r.nameFriend_1 : r.nameFriend_2).text));
        Game.GetInstance().ProcessKEvent(k2gs.KEvent.EVENT_FIND_FRIEND, Users("bob", "dan"));
        List<ItemFriendInvite> rows = Shown<ItemFriendInvite>(popup.layoutRectFriend);
        Assert.Equal(new[] { "bob", "dan" }, rows.Select(r => (r.style_1.activeSelf ? r.nameFriend_1 : r.nameFriend_2).text));
        Assert.Equal((true, false), (rows[0].inviteBtn.activeSelf, rows[0].addBtn.activeSelf));   // a friend is invited,
        Assert.Equal((false, true), (rows[1].inviteBtn.activeSelf, rows[1].addBtn.activeSelf));   // another player asked

        // PoolGroup: the profile icons for sale (reply 139: id, price type, price)
        var profile = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/HomeScene/HistoryPlayer"))).GetComponent<HistoryPlayer>();
        profile.InitPopup(HistoryPlayer.TAB_SETTING);
        Game.GetInstance().ProcessKEvent(139, Bytes(new CommonVector { aNumber = { 2, 1, 0, 3, 1, 500, 4, 2, 10 } }));
        DatabaseModel db = DatabaseModel.getInstance();
        Assert.Equal(new[] { 2, 3, 4 }.Select(id => db.getUserAvatarById(id).itemName), Shown<ItemUserAvatar>(profile.groupItemAvatar.transform).Select(c => c.nameAvatar.text));
        Assert.Equal("500", Shown<ItemUserAvatar>(profile.groupItemAvatar.transform)[1].price.text);
        Game.GetInstance().ProcessKEvent(139, Bytes(new CommonVector { aNumber = { 5, 1, 0, 6, 1, 0 } }));
        Assert.Equal(new[] { 5, 6 }.Select(id => db.getUserAvatarById(id).itemName), Shown<ItemUserAvatar>(profile.groupItemAvatar.transform).Select(c => c.nameAvatar.text));
    }

    [Fact]
    public void ConfirmOkAndCancelRunTheirCallbacks()
    {
        // no login server: the login screen asks to retry (OK) or quit (cancel)
        Environment.SetEnvironmentVariable("UNITY_HOSTS", "api-vn.game.example=127.0.0.1:" + LobbyServer.FreePort());
        Engine.LoadScene("TeamScene");
        Assert.True(Engine.WaitUntil(() => Object.FindObjectOfType<PopupConfirm>() != null, 10));
        PopupConfirm first = Object.FindObjectOfType<PopupConfirm>();
        Assert.Contains(I2.Loc.ScriptLocalization.Khongketnoidenmaychu, Engine.Show());

        first.OkOnClick();   // asks again, refused again
        Assert.True(Engine.WaitUntil(() => Object.FindObjectsOfType<PopupConfirm>().Any(p => p != first), 10));

        Object.FindObjectsOfType<PopupConfirm>().First(p => p != first).CloseOnclick();
        var clock = Stopwatch.StartNew();
        Engine.Wait(5f);   // the engine stops at once when the game quits
        Assert.True(clock.Elapsed.TotalSeconds < 2);
    }
}
