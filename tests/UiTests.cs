using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// List pools and the shared popups, through the first commit's screens that use them.
public class UiTests
{
    static void Setup()
    {
        Engine.Reset();
        UserModel.Reset();
        new GameObject("Canvas");
        new GameObject("CanvasPopup");
    }

    // Util is internal to the game assembly.
    static void CallUtil(string method, params object[] args) =>
        typeof(PopupConfirm).Assembly.GetType("Util").GetMethod(method).Invoke(null, args);

    static byte[] Bytes(object o)
    {
        var ms = new MemoryStream();
        new PbMethodSerializer().Serialize(ms, o);
        return ms.ToArray();
    }

    static List<string> Names(PopupInviteBattle popup) =>
        popup.layoutRectFriend.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .Select(t => t.GetComponent<ItemFriendInvite>().nameFriend_1.text).ToList();

    [Fact]
    public void PoolMakesOneRowPerModelAndKeepsOnlyTheNewList()
    {
        Setup();
        UserModel.getInstance().friendUser.lstFriends.Add(new List<FriendModel>());
        var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/RoomScene/PopupInviteBattle"));
        var popup = go.GetComponent<PopupInviteBattle>();

        var found = new ProtoListUser();
        foreach (string n in new[] { "ann", "bob", "cid" })
            found.aUser.Add(new ProtoUser { id = n[0], name = n, lvl = 3, online = 1 });
        popup.ProcessKEvent(k2gs.KEvent.EVENT_FIND_FRIEND, Bytes(found));
        Assert.Equal(new[] { "ann", "bob", "cid" }, Names(popup));

        UserModel.getInstance().friendUser.lstFriends[0].Add(new FriendModel { idUser = 7, name = "dan", isFriend = true });
        UserModel.getInstance().friendUser.lstFriends[0].Add(new FriendModel { idUser = 8, name = "eve", isFriend = true });
        popup.ProcessKEvent(k2gs.KEvent.EVENT_GET_ALL_FRIEND, new byte[0]);
        Assert.Equal(new[] { "dan", "eve" }, Names(popup));
        var row = popup.layoutRectFriend.GetChild(0).GetComponent<ItemFriendInvite>();
        Assert.True(row.inviteBtn.activeSelf);
        Assert.False(row.addBtn.activeSelf);
    }

    [Fact]
    public void GroupPoolBindsEveryCellAndDropsTheRest()
    {
        Setup();
        var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Test/List"));
        var pool = go.GetComponent<VerticalPoolGroup>();
        pool.howToUseCellData((cell, data) => cell.GetComponent<TagsScript>().ID = (int)data);
        pool.setAdapter(new List<object> { 4, 5, 6 });
        int[] Ids() => go.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name != "m_CellPrefab").Select(t => t.GetComponent<TagsScript>().ID).ToArray();
        Assert.Equal(new[] { 4, 5, 6 }, Ids());
        Assert.Equal(5, pool.getCellData(1));
        pool.setAdapter(new List<object> { 9, 8 });
        Assert.Equal(new[] { 9, 8 }, Ids());
    }

    [Fact]
    public void ConfirmOkAndCancelRunTheirCallbacks()
    {
        Setup();
        int ok = 0, no = 0;
        CallUtil("ShowConfirm", "Leave the room?", new CallFunc(() => ok++), new CallFunc(() => no++), "", "");
        Assert.Contains("Leave the room?", Engine.Show());
        Object.FindObjectOfType<PopupConfirm>().OkOnClick();
        Assert.Equal((1, 0), (ok, no));
        Engine.Wait(0.5f);
        Assert.True(Object.FindObjectOfType<PopupConfirm>() == null);

        CallUtil("ShowConfirm", "Sell it?", new CallFunc(() => ok++), new CallFunc(() => no++), "", "");
        Object.FindObjectOfType<PopupConfirm>().CloseOnclick();
        Assert.Equal((1, 1), (ok, no));
    }

    [Fact]
    public void ToastAndSlideMessageShowTheirText()
    {
        Setup();
        CallUtil("ShowToast", "Saved", 1f);
        CallUtil("ShowSlideMessage", "Server restarts soon", 1);
        string shown = Engine.Show();
        Assert.Contains("Saved", shown);
        Assert.Contains("Server restarts soon", shown);
        Engine.Wait(1.5f);
        Assert.DoesNotContain("Saved", Engine.Show());
    }
}
