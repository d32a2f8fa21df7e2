using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A unit (type 1 = player) or a hidden item of the battle init table.
    /// </summary>
    [ProtoContract]
    public class ProtoUnitAdd
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int type;
        [ProtoMember(3)] public bool add;
        [ProtoMember(4)] public ProtoPos pos = new ProtoPos();
        [ProtoMember(5)] public List<int> avatar = new List<int>();
        [ProtoMember(6)] public ProtoPlayerInfo playerInfo = new ProtoPlayerInfo();
    }
}
