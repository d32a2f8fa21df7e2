using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// The battle init table: map, mode (1 = item mode) and the units and items.
    /// </summary>
    [ProtoContract]
    public class ProtoInitTable
    {
        [ProtoMember(1)] public int mapId;
        [ProtoMember(2)] public int mode;
        [ProtoMember(3)] public List<ProtoUnitAdd> aUnitAdd = new List<ProtoUnitAdd>();
        [ProtoMember(4)] public List<ProtoUnitAdd> aItemAdd = new List<ProtoUnitAdd>();
    }
}
