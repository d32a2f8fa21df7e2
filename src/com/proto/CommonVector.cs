using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Generic payload: numbers and strings, each list read by position.
    /// </summary>
    [ProtoContract]
    public class CommonVector
    {
        [ProtoMember(1)] public List<long> aNumber = new List<long>();
        [ProtoMember(2)] public List<string> aString = new List<string>();
    }
}
