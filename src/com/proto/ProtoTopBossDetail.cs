using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// One boss run of the boss leaderboard.
    /// </summary>
    [ProtoContract]
    public class ProtoTopBossDetail
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public string hostName;
        [ProtoMember(3)] public int time;
        [ProtoMember(4)] public List<ProtoUser> aUser = new List<ProtoUser>();
    }
}
