/*
 * Protobuf wrapper for boss runs, field 1; it stays an empty list when none arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Boss leaderboard.
    /// </summary>
    [ProtoContract]
    public class ProtoTopListBossDetail
    {
        [ProtoMember(1)] public List<ProtoTopBossDetail> aTop = new List<ProtoTopBossDetail>();
    }
}
