using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Result of one battle: winning team (-1 draw), players (infor[0] = team) and the own reward list.
    /// </summary>
    [ProtoContract]
    public class ProtoEndgame
    {
        [ProtoMember(1)] public int winTeam;
        [ProtoMember(2)] public int mode;
        [ProtoMember(3)] public List<ProtoUser> aUser = new List<ProtoUser>();
        [ProtoMember(4)] public List<long> aReward = new List<long>();
    }
}
