/*
 * Protobuf wrapper for a list of CommonVector records, field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    [ProtoContract]
    public class ListCommonVector
    {
        [ProtoMember(1)] public List<CommonVector> aVector = new List<CommonVector>();
    }
}
