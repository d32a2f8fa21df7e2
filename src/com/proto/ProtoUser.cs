using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A player. infor: [0] VIP, [1] gold, [2] win streak, [3] clanId, [4] clan position, [5] stamina, [6] stamina max, [7] stamina countdown, [8] atomic, [9] GemLoaded, in a friend list also [10] intimacy, [11] 1 = married to the player, [12] the friend's partner id; winRate: [0] wins, [1] losses; online: 1 = online, else seconds offline.
    /// </summary>
    [ProtoContract]
    public class ProtoUser
    {
        [ProtoMember(1)] public long id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string username;
        [ProtoMember(4)] public int lvl;
        [ProtoMember(5)] public long exp;
        [ProtoMember(6)] public long gem;
        [ProtoMember(7)] public long trophy;
        [ProtoMember(8)] public long rank;
        [ProtoMember(9)] public List<int> avatar = new List<int>();
        [ProtoMember(10)] public List<int> winRate = new List<int>();
        [ProtoMember(11)] public List<long> infor = new List<long>();
        [ProtoMember(12)] public string clanName;
        [ProtoMember(13)] public long online;
    }
}
