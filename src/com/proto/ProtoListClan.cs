using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Clan rows; myClanRank is 1-based (0 = not listed).
    /// </summary>
    [ProtoContract]
    public class ProtoListClan
    {
        [ProtoMember(1)] public List<ProtoClan> aClan = new List<ProtoClan>();
        [ProtoMember(2)] public int myClanRank;
        [ProtoMember(3)] public ProtoClan myClan;   // null: the player has no clan
    }
}
