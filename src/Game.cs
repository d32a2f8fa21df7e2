using System;
using System.Collections.Generic;
using com.proto;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's link to the server: the lobby and battle sessions, the open listeners, and the
/// server events the game itself handles before the listeners see them.
/// </summary>
public class Game
{
    static Game instance;

    public K2Socket1 session = new K2Socket1();
    public K2SocketBattle sessionBattle = new K2SocketBattle();
    public List<GameStateListener> handler = new List<GameStateListener>();
    public NetController mNetController;

    /// <summary>
    /// Host, key and port of the coming battle (48), used when its init table (27) arrives.
    /// </summary>
    CommonVector battleInfo;

    public static Game GetInstance()
    {
        if (instance == null)
        {
            instance = new Game();
        }
        return instance;
    }

    /// <summary>
    /// Runs on the main thread for every server event (data null for the connect status -1/-2):
    /// hides the loading indicator, handles the event here, then hands it to every live listener.
    /// </summary>
    public void ProcessKEvent(int eventId, byte[] data)
    {
        if (mNetController != null)
        {
            mNetController.hiddenLoading();
        }
        try
        {
            processGameEvent(eventId, data);
        }
        catch (Exception e)
        {
            Debug.Log("Game event " + eventId + ": " + e);
        }
        handOut("Event " + eventId, delegate (GameStateListener listener) { listener.ProcessKEvent(eventId, data); });
    }

    /// <summary>
    /// A reply of GGHttpRequest, to every live listener.
    /// </summary>
    public void RequestHttpComplete(string key, string text)
    {
        handOut("HTTP " + key, delegate (GameStateListener listener) { listener.RequestHttpComplete(key, text); });
    }

    void handOut(string what, Action<GameStateListener> call)
    {
        // A copy, since listeners come and go while it is handed out (a scene load destroys them).
        List<GameStateListener> listeners = new List<GameStateListener>(handler);
        for (int i = 0; i < listeners.Count; i++)
        {
            if (listeners[i] == null || !handler.Contains(listeners[i]))
                continue;
            try
            {
                call(listeners[i]);
            }
            catch (Exception e)
            {
                Debug.Log(what + " in " + listeners[i].GetType().Name + ": " + e);
            }
        }
    }

    void processGameEvent(int eventId, byte[] data)
    {
        switch (eventId)
        {
            case BemConstants.CONNECT_SOCKET_FAIL:
                if (UserModel.getInstance().mBattle != null)
                    failBattle();
                else
                    Util.ShowNotify(ScriptLocalization.Khongtheketnoimaychu);
                break;
            case BemConstants.LOGIN_SESSION:
                processLogin(K2Socket1.parse<ProtoUser>(data));
                break;
            case BemConstants.LOG_OUT:
                string msg = string.Empty;
                if (data != null)
                {
                    CommonVector vector = K2Socket1.parse<CommonVector>(data);
                    if (vector.aString.Count > 0)
                        msg = vector.aString[0];
                }
                Util.ShowLogout(msg);
                break;
            case BemConstants.SLIDE_MSG:
                CommonVector slide = K2Socket1.parse<CommonVector>(data);
                Util.ShowSlideMessage(slide.aString[0], slide.aNumber.Count > 0 ? (int)slide.aNumber[0] : 1);
                break;
            case BemConstants.TEAM_JOIN:
                Util.TeamJoin(data == null ? null : K2Socket1.parse<ProtoTeamStatus>(data), data);
                break;
            case BemConstants.INVITE_BATTLE:
                Util.InviteJoinBattle(K2Socket1.parse<ProtoInviteBattle>(data));
                break;
            case BemConstants.MATCH_SEARCH:
                if (GameObject.FindObjectOfType<PanelSearching>() == null)
                    Util.ShowSearching();
                break;
            case BemConstants.EXCHANGE_GEM_STATUS:
                Util.ShowPopupExchange(K2Socket1.parse<CommonVector>(data).aNumber);
                break;
            case BemConstants.KICK_NOTIFY:
                // out of the clan: the clan button opens the clan finder again
                UserModel.getInstance().clan.Reset();
                break;
            case BemConstants.INVITE_JOIN_CLAN_NOTIFY:
                Util.InviteJoinClan(K2Socket1.parse<CommonVector>(data));
                break;
            case BemConstants.SERVER_BATTLE_INFO:
                battleInfo = K2Socket1.parse<CommonVector>(data);
                break;
            case BemConstants.MAP_DATA:
                joinBattle(K2Socket1.parse<ProtoInitTable>(data));
                break;
            case BemConstants.JOIN_BATTLE_FAIL:
                failBattle();
                break;
            case BemConstants.REJOIN_OUT_GAME:
                // a left battle still runs (N[type] S[question]), asked at the home screen; the answer's own 46 is empty
                if (data == null)
                    break;
                if (SceneManager.GetActiveScene().name != "GameSelectScene")
                    mNetController.addPackage(eventId, data);
                else
                    Util.ShowConfirm(K2Socket1.parse<CommonVector>(data).aString[0],
                        new CallFunc(delegate { session.reJoinOutGame(1); }), new CallFunc(delegate { session.reJoinOutGame(0); }));
                break;
            case BemConstants.FRIENDS_USER:
                processFriends(0, K2Socket1.parse<ProtoListUser>(data));
                UserModel.getInstance().needUpdateFriend = false;
                break;
            case BemConstants.LIST_REQUEST_ADD_FRIEND:
                processFriends(1, K2Socket1.parse<ProtoListUser>(data));
                break;
            case BemConstants.REQUEST_MARRY:
                // a friend's proposal N[id, gems] S[name, message]; the proposer's own reply N[gems left] has no text
                CommonVector marry = K2Socket1.parse<CommonVector>(data);
                if (marry.aString.Count > 0)
                    proposal(marry);
                break;
            case BemConstants.GAME_PING:
                GGPing.endPing();
                break;
            case BemConstants.SUPPORT_STATUS:
                // N[status, fee to buy, fee to skip the wait, seconds of the wait]
                CommonVector support = K2Socket1.parse<CommonVector>(data);
                UserModel.getInstance().mSupportBoss.supportStatus = (int)support.aNumber[0];
                UserModel.getInstance().mSupportBoss.feeBuySupport = support.aNumber[1];
                UserModel.getInstance().mSupportBoss.feeSkipTimeSupport = support.aNumber[2];
                UserModel.getInstance().mSupportBoss.timeRefresh = support.aNumber[3];
                break;
        }
    }

    /// <summary>
    /// The session login reply: the player's profile (ProtoUser; infor holds the rest, see ProtoUser).
    /// </summary>
    void processLogin(ProtoUser user)
    {
        UserModel model = UserModel.getInstance();
        while (user.infor.Count < 10)
        {
            user.infor.Add(0);
        }
        model.userId = (int)user.id;
        model.userName = user.name;
        model.mAvatar.setData(user.avatar.ToArray());
        model.mLevel.SetLevel(user.lvl);
        model.mLevel.SetExp((int)user.exp);
        model.SetGem(user.gem);
        model.SetTrophy(user.trophy);
        model.SetRank((int)user.rank);
        model.VIP = (int)user.infor[0];
        model.SetGold(user.infor[1]);
        model.clan.clanId = (int)user.infor[3];
        model.clan.nameClan = user.clanName;
        model.clan.position = (int)user.infor[4];
        model.mStamina.count = (int)user.infor[5];
        model.mStamina.max = (int)user.infor[6];
        model.mStamina.timeCountDown = user.infor[7];
        model.atomic.SetAtomic((int)user.infor[8]);
        model.GemLoaded = user.infor[9];
        // a player who has bought no gems yet is offered the first top-up once after login and once in the store
        MiniModel.Instance.ShowFirstRechargeWhenLogin = model.GemLoaded <= 0;
        MiniModel.Instance.ShowFirstRechargeInStore = model.GemLoaded <= 0;
    }

    /// <summary>
    /// Friend list 0 (friends, 84) or 1 (friend requests, 95) of UserModel.friendUser.
    /// </summary>
    void processFriends(int list, ProtoListUser users)
    {
        List<List<FriendModel>> lists = UserModel.getInstance().friendUser.lstFriends;
        while (lists.Count <= list)
        {
            lists.Add(new List<FriendModel>());
        }
        lists[list].Clear();
        for (int i = 0; i < users.aUser.Count; i++)
        {
            ProtoUser user = users.aUser[i];
            FriendModel friend = new FriendModel();
            friend.idUser = user.id;
            friend.name = user.name;
            friend.level = user.lvl;
            friend.status = user.online == 1 ? "Online" : "Offline for " + Timer.getTimeDisplay(user.online);
            friend.isFriend = list == 0;
            if (user.infor.Count > 12)
            {
                friend.pointIntimate = user.infor[10];
                friend.sttRelationship = (int)user.infor[11];
                friend.idCouple = user.infor[12];
            }
            lists[list].Add(friend);
        }
    }

    /// <summary>
    /// A marriage proposal: yes or no goes back with AnwserMarry.
    /// </summary>
    void proposal(CommonVector v)
    {
        long from = v.aNumber[0], gem = v.aNumber[1];
        Util.ShowConfirm(v.aString[0] + ": " + ScriptLocalization.Bannhanloicauhon + "\n" + v.aString[1],
            new CallFunc(delegate { session.AnwserMarry(1, from, gem); }),
            new CallFunc(delegate { session.AnwserMarry(0, from, gem); }));
    }

    /// <summary>
    /// Match found: the battle of the last 48 (S[host, key] N[port, zombie]) with this init table.
    /// </summary>
    void joinBattle(ProtoInitTable table)
    {
        BattleModel battle = new BattleModel();
        battle.table = table;
        battle.mHostGame = battleInfo.aString[0];
        battle.teamKey = battleInfo.aString[1];
        battle.mPortGame = (int)battleInfo.aNumber[0];
        battle.isZombieBattle = battleInfo.aNumber[1] == 1;
        battle.timeJoinBattle = Time.realtimeSinceStartup;
        UserModel.getInstance().mBattle = battle;
        sessionBattle.Connect(battle.mHostGame, battle.mPortGame);
        mNetController.showLoadingNow();
        mNetController.loadScene("GameScene");
    }

    void failBattle()
    {
        Util.ShowToast(ScriptLocalization.Coloiketnoitrandanh);
        mNetController.loadScene("GameSelectScene");
    }
}
