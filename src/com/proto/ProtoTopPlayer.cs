using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Player leaderboard rows; myRank: [0] own 1-based position, [1] own value.
    /// </summary>
    [ProtoContract]
    public class ProtoTopPlayer
    {
        [ProtoMember(1)] public long nextReset;
        [ProtoMember(2)] public List<ProtoUser> aUser = new List<ProtoUser>();
        [ProtoMember(3)] public List<int> myRank = new List<int>();
    }
}
