/*
 * Protobuf wrapper for a list of ProtoUser players, field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    [ProtoContract]
    public class ProtoListUser
    {
        [ProtoMember(1)] public List<ProtoUser> aUser = new List<ProtoUser>();
    }
}
