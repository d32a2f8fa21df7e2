using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A player in a battle. aPoint: [0] speed, [1] max hp, [2] damage, [3] bombs, [4] bomb length, [5] zombie.
    /// </summary>
    [ProtoContract]
    public class ProtoPlayerInfo
    {
        [ProtoMember(1)] public long id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public int team;
        [ProtoMember(4)] public List<int> avatar = new List<int>();
        [ProtoMember(5)] public List<int> aItem = new List<int>();
        [ProtoMember(6)] public List<int> aPoint = new List<int>();
    }
}
