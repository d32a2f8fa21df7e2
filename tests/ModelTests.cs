/*
 * Runs the client's models with no scene and no server. Each test calls Fresh, which runs
 * ClientTests.NewStart, so it gets a new prefs file and reset singletons. Items are copied from
 * the DatabaseModel catalogue into the UserModel singleton's inventory, clan and saved account.
 * The tests then check what the screens would read back: replacement and lookup rules, per-id
 * cache timers, clan member fields and permissions, and prefs that survive a restart.
 */
using System.Collections.Generic;
using com.proto;
using UnityEngine.StandIn;
using Xunit;

// The player's state as the screens read it: inventory, data cache, clan, saved account.
public class ModelTests
{
    /// <summary>
    /// Goes through NewStart so the returned singleton is the reset one, holding the account and
    /// settings of a new, empty prefs file.
    /// </summary>
    static UserModel Fresh()
    {
        ClientTests.NewStart();
        return UserModel.getInstance();
    }

    /// <summary>
    /// Works on a shallow copy so the catalogue entry in dictBomb is not changed. The instance id
    /// goes in idItem and the catalogue id in imgId.
    /// </summary>
    static BombModel Bomb(int instanceId, int catalogId, int level)
    {
        BombModel b = (BombModel)DatabaseModel.getInstance().dictBomb[catalogId].ShallowCopy();
        b.idItem = instanceId;
        b.imgId = catalogId;
        b.level = level;
        return b;
    }

    [Fact]
    public void InventoryAddsReplacesAndLooksUpByKind()
    {
        UserModel user = Fresh();
        UserInventoryModel inv = user.inventory;
        DatabaseModel db = DatabaseModel.getInstance();

        // bombs by instance id, heroes by catalogue id
        inv.addInventer(db.dataHero[1].ShallowCopy());
        // Adding instance 100 a second time replaces the first entry. That leaves 2 bombs, and the
        // replaced entry keeps its place at index 0 with level 5.
        inv.addInventer(Bomb(100, 1, 1));
        inv.addInventer(Bomb(101, 1, 2));
        inv.addInventer(Bomb(100, 1, 5));
        List<ItemModel> bombs = inv.getListItem(EquipModel.TYPE_BOOM);
        Assert.Equal(2, bombs.Count);
        Assert.Equal(5, ((BombModel)bombs[0]).level);
        Assert.Equal(1, inv.getHero(1).idItem);
        Assert.Null(inv.getHero(2));
        Assert.Null(inv.getPet(1));

        // the bomb worn is left out when asked to
        user.mAvatar.setAvatarIndex(PlayerAvatar.BOMB_ID, 101);
        // Passing true leaves out bomb 101, which was just set as the worn bomb, so only 100
        // remains.
        List<object> notWorn = inv.getListItemPool(7, true);
        Assert.Equal(100, ((BombModel)Assert.Single(notWorn)).idItem);

        // a stack is replaced by the new count, hidden from lists when empty but still found
        MaterialModel m = (MaterialModel)db.dictMaterial[3].ShallowCopy();
        m.number = 0;
        inv.addInventer(m);
        Assert.Empty(inv.getListItemPool((int)ItemType.MATERIA));
        Assert.Equal(0, inv.getMaterial(3).number);

        // battle items are the consumables marked equip; costumes by hero
        foreach (int id in new[] { ItemConsumeModel.CHANGE_NAME, ItemUseModel.ITEM_TNT, ItemUseModel.ITEM_CURE })
        {
            ItemModel c = db.dataItemConsume[id].ShallowCopy();
            c.number = 2;
            inv.addInventer(c);
        }
        Assert.Equal(new[] { ItemUseModel.ITEM_TNT, ItemUseModel.ITEM_CURE }, inv.getListItemEquip().ConvertAll(i => i.idItem));
        inv.addInventer(db.dataSetAvatar[1].ShallowCopy());
        inv.addInventer(db.dataSetAvatar[4].ShallowCopy());
        Assert.Equal(new[] { 4 }, inv.GetListAvatarByCharacter2(3).ConvertAll(i => i.idItem));

        // a reward list (full form) writes totals: gold, material 3 now 7, a new bomb (instance 55, catalogue 2, level 3)
        Assert.Equal(3, RewardModel.parseListReward(new List<long> { 1, 5200, 200, 8, 3, 7, 2, 7, 55, 2, 3 }).Count);
        Assert.Equal(5200, user.getGold());
        Assert.Equal(7, inv.getMaterial(3).number);
        Assert.Equal(3, ((BombModel)inv.getListItem(7).Find(b => b.idItem == 55)).level);
    }

    [Fact]
    public void DataCacheExpires()
    {
        UserModel user = Fresh();
        Assert.True(user.ExpiredTimeCache(64));
        // Id 64 gets 60 and id -1 gets 0. Id -1 expires within the wait of 3 while 64 stays valid,
        // so each id keeps its own timer.
        user.setDataCache(64, 60);
        user.setDataCache(-1, 0);
        Assert.False(user.ExpiredTimeCache(64));
        Assert.True(Engine.WaitUntil(() => user.ExpiredTimeCache(-1), 3));
        Assert.False(user.ExpiredTimeCache(64));
    }

    [Fact]
    public void ClanMembersAndPermissions()
    {
        UserClanModel clan = Fresh().clan;
        ProtoUser u = new ProtoUser { id = 7, name = "ann", lvl = 3, online = 1 };
        u.avatar.AddRange(new int[PlayerAvatar.SIZE]);
        // The asserts below read infor index 4 as position, index 10 as dedication and index 11 as
        // muster.
        u.infor.AddRange(new long[] { 2, 0, 0, 0, CLAN_POSITION.LEADER, 0, 0, 0, 0, 0, 40, 5 });
        ProtoUser v = new ProtoUser { id = 8, name = "bob", online = 3600 };
        v.infor.Add(1);
        // Set by hand to 2, so RemoveMember can be seen lowering it to 1.
        clan.numbMember = 2;
        clan.AddMember(clan.ParseInfoMember(v, true));
        clan.AddMember(clan.ParseInfoMember(u, true));

        MemberClanModel ann = clan.GetMemberById(7);
        Assert.Equal(CLAN_POSITION.LEADER, ann.position);
        Assert.Equal(40, ann.dedication);
        Assert.Equal(5, ann.numbMuster);
        Assert.Equal("Online", ann.status);
        // Ann comes first in the pool even though she was added after bob.
        Assert.Same(ann, clan.GetListMemberPool()[0]);
        Assert.Equal(1, clan.GetMemberById(8).VIP);

        clan.position = CLAN_POSITION.ELDER;
        Assert.False(clan.CanAcceptOrRejectRequestJoin);
        clan.position = CLAN_POSITION.CO_LEADER;
        Assert.True(clan.CanAcceptOrRejectRequestJoin);

        clan.RemoveMember(8);
        Assert.Null(clan.GetMemberById(8));
        Assert.Equal(1, clan.numbMember);
    }

    [Fact]
    public void SavedAccountIsReadBackFromPrefs()
    {
        UserModel user = Fresh();
        user.mSave.username = "player1";
        user.mSave.password = "pw";
        user.mSave.loginType = SaveData.LOGIN_PLAYNOW;
        user.mSave.autoLogin = 1;
        user.mSave.udid = "u-1";
        // Account fields, settings and the later password go through three separate save calls.
        // All of them are read back below.
        user.mSave.save();
        user.mSetting.useJoyStick = UserSettingModel.CONTROL_DPAD;
        user.saveSetting();
        user.mSave.password = "pw2";
        user.mSave.savePassworld();

        // as on the next start
        SaveData read = new SaveData();
        Assert.Equal("player1", read.username);
        Assert.Equal("pw2", read.password);
        Assert.Equal(SaveData.LOGIN_PLAYNOW, read.loginType);
        Assert.Equal(1, read.autoLogin);
        Assert.Equal("u-1", read.udid);
        Assert.Equal(UserSettingModel.CONTROL_DPAD, new UserModel().mSetting.useJoyStick);

        // a new session keeps the account, not the rest
        user.SetGold(10);
        // Reset keeps the same mSave object but drops the rest, so gold goes from 10 back to 0.
        UserModel.Reset();
        Assert.Same(user.mSave, UserModel.getInstance().mSave);
        Assert.Equal(0, UserModel.getInstance().getGold());
    }
}
