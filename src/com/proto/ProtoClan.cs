using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A clan. position of the player: 0 member .. 3 leader; myInfo[0] = seconds to the next muster.
    /// </summary>
    [ProtoContract]
    public class ProtoClan
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string slogan;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public long exp;
        [ProtoMember(6)] public int avatar;
        [ProtoMember(7)] public int member;
        [ProtoMember(8)] public long trophy;
        [ProtoMember(9)] public int position;
        [ProtoMember(10)] public List<long> joinRule = new List<long>();
        [ProtoMember(11)] public List<long> myInfo = new List<long>();
    }
}
