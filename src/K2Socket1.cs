/*
 * Builds and sends client requests to the game server over one socket. Each public request method
 * fills a CommonVector with numbers and strings and passes it, with a service id, to SendProto.
 * SendProto wraps one or more (service id, payload) pairs as actions inside a RequestData stamped
 * with the saved session id. It raises the loading indicator as the two id lists direct,
 * serializes the request with the shared static serializer and hands the bytes to SendPacket.
 * SendPacket frames them behind the six-byte header and writes them to the transport created by
 * Connect, unless blockSend refuses or the connection flag is down. The header array and the two
 * fixed-size input buffers are instance state reused by every send.
 */
using System;
using System.Collections.Generic;
using System.IO;

using com.proto;

using UnityEngine;

public class K2Socket1 : K2SocketHandler
{
    /// <summary>
    /// Transport that performs the writes. Connect replaces it, and it stays null until the first
    /// Connect, so IsSocketConnected reports false before then.
    /// </summary>
    protected RawSocket mSocket;

    /// <summary>
    /// Matches the length of header. The framing code takes the header array's own Length rather
    /// than this constant.
    /// </summary>
    public const int HEADER_SIZE = 6;
    public CommonVector[] pool = new CommonVector[100];
    /// <summary>
    /// Static, so one serializer instance serves parse and every SendProto call across all
    /// instances of this class.
    /// </summary>
    public static PbMethodSerializer bs = new PbMethodSerializer();
    /// <summary>
    /// Frame header reused by every send. The constructor sets bytes 0 and 1, SendPacket overwrites
    /// byte 1 per packet from packet.header, and bytes 2 to 5 hold the body length, most
    /// significant byte first. When a packet has no body, this same array is sent as the whole
    /// frame.
    /// </summary>
    public byte[] header = new byte[6];
    /// <summary>
    /// Fixed 16-byte frame buffer (6 header bytes plus a 10-byte body) filled by CombineInputData
    /// for service 31. Each such send overwrites its contents.
    /// </summary>
    public byte[] inputData = new byte[16];
    /// <summary>
    /// Fixed 19-byte frame buffer (6 header bytes plus up to 13 body bytes) filled by
    /// CombineInputData2 for the other service 31 sizes.
    /// </summary>
    public byte[] inputData2 = new byte[19];
    protected byte[] inputBytes = new byte[10];
    protected byte[] inputBytes2 = new byte[13];



	/// <summary>
	/// Sets the first two header bytes once. Every later frame starts with them, except that
	/// SendPacket replaces byte 1 for each packet.
	/// </summary>
	public K2Socket1()
	{
				header[0] = (byte)75;
				header[1] = (byte)50;
	}

    /// <summary>
    /// Closes any previous transport first, then creates a UniversalSocket that reports back to
    /// this handler and starts connecting to host and port.
    /// </summary>
    public void Connect(string host, int port)
    {
        Debug.Log("=========================================================%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%Connect");
        if (mSocket != null)
        {
            mSocket.Close();
        }
        Debug.Log("UniversalSocket");
        // The id takes the shared counter's current value and the post-increment then advances it.
        // With the counter at 5, two connects get ids 5 and 6 and leave it at 7.
        mSocket = new UniversalSocket(this);
        ((UniversalSocket)mSocket).id = UserModel.getInstance().idSocket++;
        Debug.Log("mSocket = new UniversalSocket(this) connect " + ((UniversalSocket)mSocket).id);

        // Only starts the connection. IsSocketConnected depends on mConnected, which this method
        // does not set.
        mSocket.Connect(host, port);
    }

    /// <summary>
    /// Frames the message between separator lines in the Unity log and sends nothing.
    /// </summary>
    public void SuperLog(string tag, string msg)
    {
        Debug.Log("=============================================================");
        Debug.Log("=============================================================");
        Debug.Log(tag + "-------- ERROR SOCKET: " + msg);
        Debug.Log("=============================================================");
        Debug.Log("=============================================================");
    }

    /// <summary>
    /// Deserializes a whole byte array into T with the shared serializer, passing typeof(T) so the
    /// caller picks the message type. The cast throws InvalidCastException if the returned object
    /// is not a T.
    /// </summary>
    public static T parse<T>(byte[] data)
    {
        using (MemoryStream ms = new MemoryStream(data))
        {
            T result = (T)bs.Deserialize(ms, null, typeof(T));
            ms.Flush();
            ms.Close();
            return result;
        }
    }

    /// <summary>
    /// Returns false when no transport has been created. Otherwise it returns the mConnected flag
    /// as it stands, without querying the socket.
    /// </summary>
    public bool IsSocketConnected()
    {
        if (mSocket == null)
        {
            return false;
        }
        return mConnected;
    }

    /// <summary>
    /// Lowers the flag before closing so IsSocketConnected reports false at once. The transport
    /// object is kept, so mSocket stays non-null afterwards.
    /// </summary>
    public void DisconnectSocket()
    {
        Debug.Log("goi close disconnect Socket");
        mConnected = false;
        if (mSocket != null)
            mSocket.Close();
    }

    /// <summary>
    /// Copies header and body into the shared 16-byte inputData buffer and returns that same array,
    /// so the caller gets no fresh copy and the next call overwrites it. The two lengths must sum
    /// to at most 16 or Buffer.BlockCopy throws ArgumentException.
    /// </summary>
    public byte[] CombineInputData(byte[] first, byte[] second)
    {
        Buffer.BlockCopy(first, 0, inputData, 0, first.Length);
        Buffer.BlockCopy(second, 0, inputData, first.Length, second.Length);
        return inputData;
    }

    /// <summary>
    /// Same as CombineInputData but into the 19-byte inputData2, so a 6-byte header leaves room for
    /// a body of at most 13 bytes.
    /// </summary>
    public byte[] CombineInputData2(byte[] first, byte[] second)
    {
        Buffer.BlockCopy(first, 0, inputData2, 0, first.Length);
        Buffer.BlockCopy(second, 0, inputData2, first.Length, second.Length);
        return inputData2;
    }

    /// <summary>
    /// Allocates a fresh array, so unlike the CombineInputData methods each result is independent.
    /// Example: a 6-byte header and a 300-byte body give a 306-byte frame with the body starting at
    /// index 6.
    /// </summary>
    public static byte[] Combine(byte[] first, byte[] second)
    {

        byte[] ret = new byte[first.Length + second.Length];
        Buffer.BlockCopy(first, 0, ret, 0, first.Length);
        Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
        return ret;
    }

    /// <summary>
    /// Writes the body length into header bytes 2 to 5 and returns a new framed array. Byte 1 keeps
    /// whatever the last send left there, since this method does not set it. A null body throws
    /// NullReferenceException at packet.body.Length.
    /// </summary>
    protected byte[] parseBodyData(K2Packet packet)
    {
        byte[] data = null;

        int size = packet.body.Length;
        // Big-endian split: a size of 300 gives bytes 0, 0, 1, 44 because 300 = 1*256 + 44. Each
        // cast to byte keeps only the low eight bits of its shift.
        header[2] = (byte)(size >> 24);
        header[3] = (byte)(size >> 16);
        header[4] = (byte)(size >> 8);
        header[5] = (byte)(size);


        data = Combine(header, packet.body);
        return data;
    }

    /// <summary>
    /// Gate checked first by SendPacket. While UserModel holds a battle object, every request is
    /// dropped silently, with no disconnect notice. It is virtual, so subclasses can change the
    /// rule.
    /// </summary>
    public virtual bool blockSend()
    {
        if (UserModel.getInstance().mBattle != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Order matters. The battle gate drops quietly, the connection check alerts the net
    /// controller, and only then is the frame built, so refused packets write nothing into the
    /// header.
    /// </summary>
    protected void SendPacket(K2Packet packet)
    {
        if (blockSend())
        {
            return;
        }
        if (!IsSocketConnected())
        {
            Debug.Log("------------------------------Socket not connected");
            Game.GetInstance().mNetController.showDisconected();
            return;
        }

        try
        {
            // The service id matters here only for 31, which uses the fixed buffers; every other
            // id gets a freshly combined array.
            int packageID = packet.serviceId;
            // Byte 1 is set per packet; byte 0 keeps the constructor's value.
            header[1] = packet.header;
            byte[] data = null;

            if (packet.body != null)
            {
                int size = packet.body.Length;
                header[2] = (byte)(size >> 24);
                header[3] = (byte)(size >> 16);
                header[4] = (byte)(size >> 8);
                header[5] = (byte)(size);
                // Service 31 bodies of exactly 10 bytes go into the 16-byte buffer. Any other
                // length uses the 19-byte buffer, which fits bodies of up to 13 bytes.
                if (packageID == 31)
                {
                    if (packet.body.Length == 10)
                    {
                        data = CombineInputData(header, packet.body);
                    }
                    else
                    {
                        data = CombineInputData2(header, packet.body);
                    }
                }
                else
                {
                    data = Combine(header, packet.body);
                }
            }
            else
            {
                // With no body the length field is zeroed and the six-byte header itself is the
                // frame.
                header[2] = 0;
                header[3] = 0;
                header[4] = 0;
                header[5] = 0;
                data = header;
            }
            // A missing transport lowers the flag, so later sends stop at the connection check.
            if (mSocket != null)
            {
                mSocket.Send(data);
            }
            else
            {
                Debug.Log("socket = null");
                mConnected = false;
            }
        }
        catch (Exception e)
        {
            // Any exception while framing or sending is logged here and marks the connection down
            // instead of reaching the caller; the request is not retried.
            Debug.Log("-------- Error when send data: " + e.Message);
            Debug.Log("-------- " + e.StackTrace);
            mConnected = false;
        }
    }

    /// <summary>
    /// Ids for which SendProto shows no loading indicator at all. SendProto checks showLoadingNow
    /// first, so an id listed in both would get the immediate indicator.
    /// </summary>
    public bool blockLoading(int serviceId)
    {
        switch (serviceId)
        {
            case 10001:
            case 10003:
            case 15:
            case 31:
            case 38:
            case 89:
            case 96:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Ids that call showLoadingNow instead of showLoading. Any id in neither list triggers
    /// showLoading.
    /// </summary>
    public bool showLoadingNow(int serviceId)
    {
        switch (serviceId)
        {
            case 110:
            case 113:
            case 25:
            case 50:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Sends one action with its service id and no data bytes.
    /// </summary>
    protected void SendProto(int serviceId)
    {
        SendProto(serviceId, null);
    }

    #region GEN UDID
    public void genUDID()
    {
        SendProto(59);
    }
    #endregion

    #region BEGIN LOGIN_SESSION
    /// <summary>
    /// Fields go out by position: eight strings (session id, username, two fixed literals, CP_CODE,
    /// device model, device identifier, language), then two numbers (isForeign, serverId).
    /// Reordering the Adds changes the request.
    /// </summary>
    public void loginSession()
    {
        CommonVector data = new CommonVector();

        data.aString.Add(UserModel.getInstance().mSave.sessionID);
        data.aString.Add(UserModel.getInstance().mSave.username);
        data.aString.Add("1.4.9");
        data.aString.Add("ANDROID");
        data.aString.Add(BemConstants.CP_CODE);
        data.aString.Add(SystemInfo.deviceModel);
        data.aString.Add(SystemInfo.deviceUniqueIdentifier);
        data.aString.Add(UserModel.getInstance().mSave.language);
        Debug.Log("LANGUAGE: " + UserModel.getInstance().mSave.language);
        data.aNumber.Add(UserModel.getInstance().mSave.isForeign);
        Debug.Log(ServerInfo.serverId);
        data.aNumber.Add(ServerInfo.serverId);
        // Service 50 is in showLoadingNow's list, so login raises the immediate loading indicator.
        SendProto(50, data);
    }

    public void setLanguage(string language)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(language);
        SendProto(509, data);
    }
    #endregion

    #region RE-JOIN OUT GAME
    public void reJoinOutGame(int type)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(type);
        SendProto(46, data);
    }
    #endregion

    #region WORLD BOSS
    /// <summary>
    /// Sends the same [7, mapId] payload as ExchangeRefeshMap, but to service 70 instead of 71.
    /// GetInfoExchange also uses service 70, with a single number.
    /// </summary>
    public void refeshMapBossStatus(int mapId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(7);
        data.aNumber.Add(mapId);
        SendProto(70, data);
    }
    #endregion

    #region BUY SUPPORT
    public void buySupport()
    {
        SendProto(400);
    }
    #endregion

    #region RECIVE CARD MONTH
    public void receiveCardMonth(int cardId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(cardId);
        SendProto(79, data);
    }
    #endregion

    #region GIFTCODE
    public void SendGiftCode(string giftCode)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(giftCode);
        SendProto(124, data);
    }
    #endregion

    #region PING IDLE
    /// <summary>
    /// Service 10003 is in blockLoading's list, so idle pings never show the loading indicator.
    /// </summary>
    public void sendPingIdle()
    {
        SendProto(10003);
    }
    #endregion

    #region CONNECT WITH FB
    public void ConnectWithFb(string facebookId, string token)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(facebookId);
        data.aString.Add(token);
    }
    #endregion

    #region LOG OUT
    public void logout()
    {
        SendProto(56);
    }
    #endregion

    #region BEGIN CHANGE_CHAR
    public void changeCharacter(int characterId)
    {
    }

    public void unlockCharacter(int characterId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(characterId);
        SendProto(67, data);
    }

    #endregion


    #region BEGIN ITEM
    public void getItemUse()
    {
        SendProto(69);
    }

    /// <summary>
    /// Copies the ids in array order. An empty array still sends an empty vector, not a missing
    /// payload. Service 68 is shared with ChooseBattleItem.
    /// </summary>
    public void setItemUse(int[] lstItem)
    {
        CommonVector data = new CommonVector();
        for (int i = 0; i < lstItem.Length; i++)
        {
            data.aNumber.Add(lstItem[i]);
        }
        SendProto(68, data);
    }

    public void inventoryListItem()
    {
        SendProto(63);
    }
    #endregion

    #region SEARCH -JOIN - BATTLE
    /// <summary>
    /// The default -1 sends service 25 with no payload; any other value is sent as the single
    /// number. Service 25 raises the immediate loading indicator.
    /// </summary>
    public void matchSearch(int mapId = -1)
    {
        if (mapId != -1)
        {
            CommonVector data = new CommonVector();
            data.aNumber.Add(mapId);
            SendProto(25, data);
            return;
        }
        SendProto(25);

    }
    /// <summary>
    /// Uses the same service 25 as matchSearch, with the mode as a second number.
    /// </summary>
    public void playBoss(int mapId, int mode)
    {
        Debug.Log("Map " + mapId + " " + mode);
        CommonVector data = new CommonVector();
        data.aNumber.Add(mapId);
        data.aNumber.Add(mode);
        SendProto(25, data);
    }
    /// <summary>
    /// The parameters are mode then mapId, but the payload is mapId, mode, numbAtk. Example:
    /// clearBoss(2, 9) sends [9, 2, 1].
    /// </summary>
    public void clearBoss(int mode, int mapId, int numbAtk = 1)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(mapId);
        data.aNumber.Add(mode);
        data.aNumber.Add(numbAtk);
        SendProto(44, data);
    }
    public void cancleSeach()
    {


        SendProto(36);
    }


    #endregion

    #region BEGIN TEAM
    public void joinTeam(int idTeam)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idTeam);
        SendProto(21, data);
    }
    /// <summary>
    /// Service 87 is also sent by CancleBattle with the same one-number layout.
    /// </summary>
    public void cancleJoinTeam(int idTeam)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idTeam);
        SendProto(87, data);
    }
    public void teamReady()
    {
        SendProto(42);
    }
    public void teamCreate(int type)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(type);
        SendProto(20, data);
    }
    public void chosseMap(int mapId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(mapId);
        SendProto(35, data);
    }
    public void getTeamStatus()
    {
        SendProto(34);
    }
    /// <summary>
    /// The id goes into the number list and the name into the string list, so each list holds one
    /// entry.
    /// </summary>
    public void inviteFriendBattle(long idUser, string nameUser)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idUser);
        data.aString.Add(nameUser);
        SendProto(23, data);
    }
    public void LeaveTeam()
    {
        SendProto(22);
    }
    public void KickMember(long idUser)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idUser);
        SendProto(32, data);
    }
    #endregion
    #region CHAT
    /// <summary>
    /// Service 38 is in blockLoading's list, so chat sends show no loading indicator.
    /// </summary>
    public void ChatText(string msg)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(msg);
        SendProto(38, data);
    }
    #endregion
    #region HISTORY
    public void GetTopBoss(int type, int idMapBoss)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(type);
        data.aNumber.Add(idMapBoss);
        SendProto(41, data);
    }
    #endregion
    #region CHAT
    public void GetDataWorldChat(long lastRqTime)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(lastRqTime);
        SendProto(93, data);
    }
    /// <summary>
    /// The number list holds the time and the string list holds the message.
    /// </summary>
    public void WorldChat(long lastRqTime, string msg)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(lastRqTime);
        data.aString.Add(msg);
        SendProto(94, data);
    }
    /// <summary>
    /// Service 96 is in blockLoading's list, so no loading indicator is shown.
    /// </summary>
    public void HomeChatHistory()
    {
        SendProto(96);
    }

    /// <summary>
    /// Service 15 is in blockLoading's list; the payload is [playerId, idIcon].
    /// </summary>
    public void ChatIcon(int playerId, int idIcon)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(playerId);
        data.aNumber.Add(idIcon);
        SendProto(15, data);
    }
    #endregion
    #region CLANCHAT
    public void ClanChatList(long lastRqTime)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(lastRqTime);
        SendProto(159, data);
    }
    public void ClanChat(long lastRqTime, string msg)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(lastRqTime);
        data.aString.Add(msg);
        SendProto(160, data);
    }
    #endregion

    #region AWARD BOSS
    /// <summary>
    /// Batches services 45 and 140 into one request. The same CommonVector object is serialized
    /// separately for each, so both actions carry identical bytes.
    /// </summary>
    public void MapBossAwardStatus(int mode)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(mode);
        SendProto(new int[] { 45, 140 }, new object[] { data, data });
    }
    public void MapBossGetAward(int mapId, int awardStt, int typeMap)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(mapId);
        data.aNumber.Add(awardStt);
        data.aNumber.Add(typeMap);
        SendProto(141, data);
    }
    #endregion

    #region FRIEND
    public void getAllFriend()
    {
        SendProto(84);
    }
    public void getAllListInbox()
    {
        SendProto(80);
    }
    public void getAllListRequestAddFriend()
    {
        SendProto(95);
    }
    /// <summary>
    /// Each criterion is added only when given. The defaults send an empty vector, and giving both
    /// sends one string and one number. Service 83 always gets a payload, even an empty one.
    /// </summary>
    public void findFriend(string nameFind = "", long userId = -1)
    {
        CommonVector data = new CommonVector();
        if (!String.IsNullOrEmpty(nameFind))
        {
            data.aString.Add(nameFind);
        }
        if (userId != -1)
        {
            data.aNumber.Add(userId);
        }
        SendProto(83, data);
    }
    public void acceptFriend(string nameFriend, long idFriend, int status)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(nameFriend);
        data.aNumber.Add(idFriend);
        data.aNumber.Add(status);
        SendProto(82, data);
    }
    public void requestFriend(string nameFriend, long idFriend)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(nameFriend);
        data.aNumber.Add(idFriend);
        SendProto(81, data);
    }
    public void deleteFriend(long id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        SendProto(85, data);
    }
    /// <summary>
    /// Service 89 is in blockLoading's list, so marking a message read shows no loading indicator.
    /// </summary>
    public void ReadMsg(int id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        SendProto(89, data);
    }

    public void ReceivedMsgBonus(int id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        SendProto(90, data);
    }
    #endregion
    #region CANCLE PLAY BOSS
    /// <summary>
    /// Same service 87 and layout as cancleJoinTeam.
    /// </summary>
    public void CancleBattle(int teamId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(teamId);
        SendProto(87, data);
    }
    #endregion
    #region LOCK_FRIEND
    public void LockAddFriend()
    {
        SendProto(91);
    }
    #endregion
    #region GETFRIEND_FB
    /// <summary>
    /// Sends the id of each friend in FBUtilities.facebook.Friends, in that list's order. With no
    /// friends, an empty vector is sent.
    /// </summary>
    public void GetFriendFb()
    {
        CommonVector data = new CommonVector();
        for (int i = 0; i < FBUtilities.facebook.Friends.Count; i++)
        {
            data.aString.Add(FBUtilities.facebook.Friends[i].Id);
        }
        SendProto(92, data);
    }

    #endregion 
    #region MISION
    public void GetInfoMission()
    {
        SendProto(100);
    }
    public void ReceiveMission(int missionId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(missionId);
        SendProto(102, data);
    }
    #endregion
    #region EVENT
    public void GetEventStatus()
    {
        SendProto(103);
    }
    public void ReceiveEvent(int eventId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(eventId);
        SendProto(105, data);
    }

    public void GetEventStatusDetail(int eventId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(eventId);
        SendProto(109, data);

    }
    #endregion
    #region WORLD_BOSS & EXCHANGE
    public void GetInfoExchange(int type)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(type);
        SendProto(70, data);
    }
    public void ExchangeGem(int type)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(type);
        SendProto(71, data);
    }
    /// <summary>
    /// Shares service 71 with ExchangeGem. It sends the fixed number 7 followed by mapId, where
    /// ExchangeGem sends only its type.
    /// </summary>
    public void ExchangeRefeshMap(int mapId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(7);
        data.aNumber.Add(mapId);
        SendProto(71, data);
    }
    #endregion

    #region PAY
    /// <summary>
    /// Batches services 78 and 72 into one request. new object[2] holds two nulls, so neither
    /// action gets data bytes.
    /// </summary>
    public void PayStatus()
    {
        SendProto(new int[] { 78, 72 }, new object[2]);
    }

    public void PayCard(string Type, string Card, string serial)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(Type);
        data.aString.Add(Card);
        data.aString.Add(serial);
        SendProto(73, data);
    }

    /// <summary>
    /// The id is added before the package id, but they land in separate lists, so the order of
    /// these two Adds changes nothing; each list holds one entry.
    /// </summary>
    public void PayIAP(string packageId, int id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        data.aString.Add(packageId);
        SendProto(74, data);
    }

    public void PayHistory()
    {
        SendProto(75);
    }
    #endregion
    #region AVATAR
    public void UserAvatarStatus()
    {
        SendProto(139);
    }

    public void BuyUserAvatar(int avatarId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(avatarId);
        SendProto(138, data);
    }

    #endregion
    #region SPIN_CARD
    /// <summary>
    /// Service 110 is in showLoadingNow's list, as is GetCheststt's service 113.
    /// </summary>
    public void GetSpinstt()
    {
        SendProto(110);
    }
    public void Spin()
    {
        SendProto(111);
    }
    public void ExchangeStar(int id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        SendProto(112, data);
    }
    public void GetCheststt()
    {
        SendProto(113);
    }
    public void OpenChest(int type, int number)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(type);
        data.aNumber.Add(number);
        SendProto(114, data);
    }
    public void TopRankWorld(int type)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(type);
        SendProto(120, data);
    }
    #endregion
    #region MATERIAL
    public void GetListCostMaterial()
    {
        SendProto(130);
    }

    public void BuyMaterial(int idMaterial, int numb)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idMaterial);
        data.aNumber.Add(numb);
        SendProto(131, data);
    }

    public void SellMaterial(int idMaterial, int numb)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idMaterial);
        data.aNumber.Add(numb);
        SendProto(133, data);
    }
    #endregion

    #region UPGRADE
    /// <summary>
    /// The payload is bomb id, lucky-amulet count, then each material id in list order, so the
    /// count comes before the list although it is the last parameter. Example: (5, [11, 12], 2)
    /// sends [5, 2, 11, 12].
    /// </summary>
    public void UpgradeBomb(int idBomb, List<int> idMaterial, int numbAmuletLucky)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idBomb);
        data.aNumber.Add(numbAmuletLucky);
        for (int i = 0; i < idMaterial.Count; i++)
        {
            data.aNumber.Add(idMaterial[i]);
        }

        SendProto(132, data);
    }

    public void UpgradeStarPet(int petId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(petId);
        SendProto(134, data);

    }

    public void UpgradeClothes(int heroId, int avatarId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(heroId);
        data.aNumber.Add(avatarId);
        SendProto(135, data);
    }

    /// <summary>
    /// Sends each avatar id in list order; an empty list sends an empty vector.
    /// </summary>
    public void SetClothes(List<int> arrAvatar)
    {
        CommonVector data = new CommonVector();
        for (int i = 0; i < arrAvatar.Count; i++)
        {
            data.aNumber.Add(arrAvatar[i]);
        }
        SendProto(136, data);
    }


    /// <summary>
    /// The pet id comes first, followed by each food id in list order.
    /// </summary>
    public void PetEat(int petId, List<int> food)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(petId);
        for (int i = 0; i < food.Count; i++)
        {
            data.aNumber.Add(food[i]);
        }
        SendProto(137, data);
    }
    #endregion

    #region UFO
    /// <summary>
    /// The UFO id comes first, followed by each stone id in list order.
    /// </summary>
    public void ufoUpgrade(int ufoId, List<int> stone)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(ufoId);
        for (int i = 0; i < stone.Count; i++)
        {
            data.aNumber.Add(stone[i]);
        }
        SendProto(149, data);
    }

    public void getStone()
    {
        SendProto(147);
    }

    public void GetListSymbol()
    {
        SendProto(144);
    }

    public void GetListUFO()
    {
        SendProto(148);
    }
    #endregion

    #region PET UPGRADE
    public void petUpgrade(int petType)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(petType);
        SendProto(183, data);
    }
    #endregion

    #region SHOP
    public void shopGetList(int shopType)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(shopType);
        SendProto(64, data);
    }
    public void forceRefreshShop(int shopType)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(shopType);
        SendProto(65, data);
    }
    public void shopBuyItem(int shopType, int type, int itemId, long number)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(shopType);
        data.aNumber.Add(type);
        data.aNumber.Add(itemId);
        data.aNumber.Add(number);
        SendProto(62, data);
    }

    public void shopSellItem(int type, int itemId, long number)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(type);
        data.aNumber.Add(itemId);
        data.aNumber.Add(number);
        SendProto(77, data);
    }
    #endregion


    #region ACTIVE_INFO
    /// <summary>
    /// The flag only picks the service: true sends 115 and false sends 116, neither with a payload.
    /// </summary>
    public void getActiveGift(bool isStatus)
    {
        if (isStatus)
        {
            SendProto(115);
        }
        else
        {
            SendProto(116);
        }
    }

    /// <summary>
    /// Same pattern: true sends 117 and false sends 118.
    /// </summary>
    public void getSigininReward(bool isStatus)
    {
        if (isStatus)
        {
            SendProto(117);
        }
        else
        {
            SendProto(118);
        }
    }



    #endregion

    #region CLAN
    /// <summary>
    /// The name and slogan fill the string list in that order; the flag id is the only number.
    /// </summary>
    public void CreateClan(string name, string slogan, int idFlag)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(name);
        data.aString.Add(slogan);
        data.aNumber.Add(idFlag);
        SendProto(150, data);
    }

    /// <summary>
    /// Service 151 is also used by ClanSetting, which sends three numbers before the slogan. This
    /// call sends only the slogan string.
    /// </summary>
    public void EditClanSlogan(string slogan)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(slogan);
        SendProto(151, data);
    }

    public void GetClanStatus(int clanId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(clanId);
        SendProto(165, data);
    }

    public void JoinClan(int id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        SendProto(153, data);
    }

    /// <summary>
    /// Same optional-criteria pattern as findFriend, but on service 167 and with an int id.
    /// </summary>
    public void ClanSearch(string nameFind = "", int userId = -1)
    {
        CommonVector data = new CommonVector();
        if (!String.IsNullOrEmpty(nameFind))
        {
            data.aString.Add(nameFind);
        }
        if (userId != -1)
        {
            data.aNumber.Add(userId);
        }
        SendProto(167, data);
    }

    public void ClanSetting(int typeJoin, int cupJoin, int idAvatar, string slogan)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(typeJoin);
        data.aNumber.Add(cupJoin);
        data.aNumber.Add(idAvatar);
        data.aString.Add(slogan);
        SendProto(151, data);
    }

    public void GetListMemberClan(int idClan)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idClan);
        SendProto(166, data);
    }

    public void LeaveClan()
    {
        SendProto(169);
    }
    public void ClanMuster()
    {
        SendProto(162);
    }

    public void GetClanTop(int fillType)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(fillType);
        SendProto(168, data);
    }

    public void KickMemberClan(long userId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(userId);
        SendProto(154, data);
    }

    public void SetPositionClan(long userId, int position)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(userId);
        data.aNumber.Add(position);
        SendProto(170, data);
    }

    public void GetStatusYourClan()
    {
        SendProto(175);
    }
    /// <summary>
    /// The payload is [lastReqChat, userId, type] in parameter order.
    /// </summary>
    public void AnswerRequestJoinClan(long lastReqChat, long userId, int type)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(lastReqChat);
        data.aNumber.Add(userId);
        data.aNumber.Add(type);
        SendProto(176, data);

    }
    public void ClanSuggestion()
    {
        SendProto(173);
    }
    public void ChangeNameClan(string name_clan)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(name_clan);
        SendProto(155, data);
    }
    public void InviteJointClan(long userId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(userId);
        SendProto(178, data);
    }

    public void AcceptInviteJointClan(long clanId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(clanId);
        SendProto(180, data);
    }

    public void GetListBonusClan()
    {
        SendProto(181);
    }

    public void SendBonusClan(long userId, int bonusId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(userId);
        data.aNumber.Add(bonusId);
        SendProto(182, data);
    }
    #endregion


    #region ACTION_SERVICE_ID
    public void GetActionStatus()
    {
        SendProto(200);
    }

    public void GetActionHuntingStatus()
    {
        SendProto(210);
    }

    public void JoinHunting(long levelGate)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(levelGate);
        SendProto(211, data);
    }

    public void GetActionMaterialStatus()
    {

        SendProto(212);
    }

    public void JoinMaterial(long levelGate)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(levelGate);
        SendProto(213, data);
    }

    public void GetActionBossStatus()
    {

        SendProto(214);
    }

    #endregion
    #region ARENA
    public void ArenaJoin()
    {
        SendProto(236);
    }
    public void ArenaSearchBattle()
    {
        SendProto(237);
    }
    public void ArenaSearchCancle()
    {
        SendProto(201);
    }
    public void ArenaOut()
    {
        SendProto(245);
    }
    public void ArenaListNockOut()
    {
        SendProto(239);
    }
    #endregion
    #region JOIN WORLD BOSS
    public void JoinWorldBoss()
    {
        SendProto(215);
    }
    public void GiftWorldBoss()
    {
        SendProto(216);
    }
    #endregion

    #region SKIP_WAITTING ROOM
    public void SkipWaittingHunting()
    {
        SendProto(217);
    }

    public void SkipWaittingMaterial()
    {
        SendProto(218);
    }
    #endregion
    #region WARCLAN

    public void GetStatusMapWarClan(int mode)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(mode);
        SendProto(219, data);

    }

    public void RoomPreviewWarClan(int roomId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        SendProto(220, data);
    }

    public void JoinRoomWarClan(int roomId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        SendProto(221, data);
    }

    public void GetTopClanWarClan(int roomId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        SendProto(223, data);
    }

    public void GetTopPersonWarClan(int roomId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        SendProto(224, data);
    }

    public void ChatListWarClan(int roomId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        SendProto(226, data);
    }

    /// <summary>
    /// roomId and lastRequestTime fill the number list in that order, although the message
    /// parameter sits between them.
    /// </summary>
    public void ChatWarClan(int roomId, string msg, long lastRequestTime)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        data.aNumber.Add(lastRequestTime);
        data.aString.Add(msg);
        SendProto(227, data);
    }

    /// <summary>
    /// Service 226 is shared with ChatListWarClan, which sends only the room id; this variant
    /// appends the last request time.
    /// </summary>
    public void GetListChatWarClan(int roomId, long lastRequestTime)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        data.aNumber.Add(lastRequestTime);
        SendProto(226, data);
    }

    /// <summary>
    /// Batches the requests for services 223 and 224 into one frame with the same room-id payload,
    /// rather than two separate sends through GetTopClanWarClan and GetTopPersonWarClan.
    /// </summary>
    public void GetDataInWarClanRoom(int roomId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        SendProto(new int[] { 223, 224 }, new object[] { data, data });
    }

    public void MatchBattleWarClan(int roomId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        SendProto(228, data);
    }

    public void DestroyMatchBattleWarClan(int roomId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(roomId);
        SendProto(229, data);
    }

    public void GetStatisticalWarClan()
    {
        SendProto(230);
    }

    public void GetRanklWarClan(int mode)
    {

        CommonVector data = new CommonVector();
        data.aNumber.Add(mode);
        SendProto(235, data);
    }

    #endregion

    public void GetHistoryPlayer(int id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        SendProto(121, data);
    }

    /// <summary>
    /// Service 66 is shared by every item-use call below. The payload starts with an id and a
    /// count, and each variant appends its own extra values.
    /// </summary>
    public void useItem(int id, long number)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        data.aNumber.Add(number);
        SendProto(66, data);
    }

    /// <summary>
    /// Uses ItemConsumeModel.CHANGE_NAME as the id with a fixed count of 1, and puts the new name
    /// in the string list.
    /// </summary>
    public void useItemChangeName(string newName)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(ItemConsumeModel.CHANGE_NAME);
        data.aNumber.Add(1);
        data.aString.Add(newName);
        SendProto(66, data);
    }

    /// <summary>
    /// Sends [id, 1, idItem1, idItem2], a fixed count of 1 followed by the two item ids.
    /// </summary>
    public void useItemTransLevel(int id, int idItem1, int idItem2)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        data.aNumber.Add(1);
        data.aNumber.Add(idItem1);
        data.aNumber.Add(idItem2);
        SendProto(66, data);
    }

    /// <summary>
    /// The parameters are typeReward, id, idSelect, but the payload is id, 1, typeReward, idSelect.
    /// </summary>
    public void useItemSelect(int typeReward, int id, int idSelect)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        data.aNumber.Add(1);
        data.aNumber.Add(typeReward);
        data.aNumber.Add(idSelect);
        Debug.Log(id + " 1 " + typeReward + " " + idSelect);
        SendProto(66, data);
    }

    /// <summary>
    /// Sends [id, 1, idSelect] on the shared item-use service.
    /// </summary>
    public void openEgg(int id, int idSelect)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        data.aNumber.Add(1);
        data.aNumber.Add(idSelect);
        Debug.Log(id + " 1 " + idSelect);
        SendProto(66, data);
    }

    #region CS

    public void chatAdminList()
    {
        SendProto(125);
    }

    public void chatAdmin(string message)
    {
        CommonVector data = new CommonVector();
        data.aString.Add(message);
        SendProto(126, data);
    }

    public void userReport(long userId, int reportId, string feedback)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(userId);
        data.aNumber.Add(reportId);
        data.aString.Add(feedback);
        SendProto(127, data);
    }

    #endregion CS

    #region tutorial
    /// <summary>
    /// The character id fills the number list and the name fills the string list.
    /// </summary>
    public void SelectFirstCharacter(int charId, string name)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(charId);
        data.aString.Add(name);
        SendProto(57, data);
    }
    #endregion

    public void GetBattleHistory()
    {
        SendProto(123);
    }

    public void GetNotifyData()
    {
        SendProto(76);
    }

    public void upgradeGadget(int id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        SendProto(142, data);
    }

    #region TOP RANK
    public void rankTopStatus()
    {
        SendProto(129);

    }

    /// <summary>
    /// The payload is [rowId, columnId].
    /// </summary>
    public void rankTopMonitor(int rowId, int columnId)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(rowId);
        data.aNumber.Add(columnId);
        SendProto(146, data);

    }
    #endregion

    #region SLOT

    public void slotMachineStatus()
    {
        SendProto(231);
    }

    public void slotMachinePlay(long bet)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(bet);
        SendProto(232, data);
    }

    public void slotMachineTop()
    {
        SendProto(233);
    }
    #endregion

    #region INVITE FB

    public void GetStatusInviteFB()
    {
        SendProto(242);
    }

    /// <summary>
    /// Sends each id as a string, in list order.
    /// </summary>
    public void SendLstIdFBInvite(List<string> lstID)
    {
        CommonVector data = new CommonVector();
        for (int i = 0; i < lstID.Count; i++)
        {
            data.aString.Add(lstID[i]);
        }
        SendProto(243, data);
    }

    public void ReceiveRewardFBInvite(int id)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(id);
        SendProto(244, data);

    }
    #endregion

    #region GRAFT

    public void GetListGraftTab()
    {
        SendProto(300);
    }

    public void GetListGraftDetail(int idEvent)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idEvent);
        SendProto(301, data);

    }

    /// <summary>
    /// Sends type before idItem, the reverse of the parameter order. GraftItem below uses the same
    /// layout on service 303.
    /// </summary>
    public void GetListGraftComponent(int idItem, int type)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add((int)type);
        data.aNumber.Add(idItem);
        SendProto(302, data);

    }

    public void GraftItem(int idItem, int type)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add((int)type);
        data.aNumber.Add(idItem);
        SendProto(303, data);
    }
    #endregion



    /// <summary>
    /// Service 67 is the id unlockCharacter sends, with the same one-number layout.
    /// </summary>
    public void GetListItemChose(int idItem)
    {
        CommonVector data = new CommonVector();
        data.aNumber.Add(idItem);
        SendProto(67, data);
    }
    #region marry



    public void GiveAGiftForFriend(long idFriend, int idGift, long numb)
    {

        CommonVector data = new CommonVector();
        data.aNumber.Add(idFriend);
        data.aNumber.Add(idGift);
        data.aNumber.Add(numb);

        SendProto(98, data);

    }

    /// <summary>
    /// The friend id and ring id fill the number list; the message is the only string.
    /// </summary>
    public void RequestMarry(long idFriend, int idRing, string msg)
    {

        CommonVector data = new CommonVector();
        data.aNumber.Add(idFriend);
        data.aNumber.Add(idRing);
        data.aString.Add(msg);
        SendProto(184, data);

    }
    /// <summary>
    /// The status comes first, then the friend id and gem amount.
    /// </summary>
    public void AnwserMarry(int stt, long idFriend, long gemMarry)
    {

        CommonVector data = new CommonVector();
        data.aNumber.Add(stt);
        data.aNumber.Add(idFriend);
        data.aNumber.Add(gemMarry);
        SendProto(119, data);

    }

    public void Divorce(long idFriend)
    {

        CommonVector data = new CommonVector();
        data.aNumber.Add(idFriend);
        SendProto(99, data);


    }
    #endregion
    /// <summary>
    /// Negative entries are set to 0 in the caller's own list before being added, so the list
    /// passed in is changed too. Example: [3, -1, 7] sends [3, 0, 7] and leaves the caller holding
    /// [3, 0, 7]. Service 68 matches setItemUse.
    /// </summary>
    public void ChooseBattleItem(List<int> lstItems)
    {
        CommonVector data = new CommonVector();
        for (int i = 0; i < lstItems.Count; i++)
        {
            if (lstItems[i] < 0)
            {
                lstItems[i] = 0;
            }
            data.aNumber.Add(lstItems[i]);
        }

        SendProto(68, data);
    }

    /// <summary>
    /// serviceId and proto are parallel arrays: proto[i] is the payload for serviceId[i]. proto
    /// needs at least as many entries as serviceId, or the second loop throws
    /// IndexOutOfRangeException, which falls outside SendPacket's catch.
    /// </summary>
    protected void SendProto(int[] serviceId, object[] proto)
    {
        // Each request carries the saved session id, read at send time.
        RequestData package = new RequestData();
        package.session = UserModel.getInstance().mSave.sessionID;

        string tmp = "================== SENT PACKAGE: ";
        for (int i = 0; i < serviceId.Length; i++)
        {
            // Ids are added to the log line only when debug is on, and 31 is always left out; the
            // bracketing text is logged either way.
            if (serviceId[i] != 31 && UserModel.getInstance().debug)
                tmp += "" + serviceId[i] + " ";
            // Loading is handled per id: showLoadingNow for its list, nothing for blockLoading's
            // list, showLoading for the rest. In a batch each id counts, so one request can raise
            // the indicator more than once.
            if (showLoadingNow(serviceId[i]))
            {
                Game.GetInstance().mNetController.showLoadingNow();
                continue;
            }
            else if (blockLoading(serviceId[i]))
            {
                continue;
            }
            Game.GetInstance().mNetController.showLoading();
        }
        tmp += "================= ";
        Debug.Log(tmp);
        for (int i = 0; i < serviceId.Length; i++)
        {
            // Actions are added in the order of serviceId.
            com.proto.Action action = new com.proto.Action();
            action.service = serviceId[i];
            // A null payload leaves action.data unset, so that action carries only its service id.
            if (proto[i] != null)
                using (MemoryStream stream = new MemoryStream())
                {
                    bs.Serialize(stream, proto[i]);
                    action.data = stream.ToArray();
                }
            package.actions.Add(action);
        }
        // The whole RequestData becomes one body. The loading indicator may already be showing
        // even if SendPacket then drops the packet at blockSend or the connection check.
        using (MemoryStream stream = new MemoryStream())
        {
            bs.Serialize(stream, package);
            byte[] bin = stream.ToArray();
            SendPacket(new K2Packet(bin));
        }
    }

    /// <summary>
    /// Single-action form used by the request methods above; it wraps the id and payload in
    /// one-element arrays.
    /// </summary>
    protected void SendProto(int serviceId, object proto)
    {
        SendProto(new int[] { serviceId }, new object[] { proto });
    }

}
