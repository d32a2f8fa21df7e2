using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A list of CommonVector rows.
    /// </summary>
    [ProtoContract]
    public class ListCommonVector
    {
        [ProtoMember(1)] public List<CommonVector> aVector = new List<CommonVector>();
    }
}
