using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A list of players.
    /// </summary>
    [ProtoContract]
    public class ProtoListUser
    {
        [ProtoMember(1)] public List<ProtoUser> aUser = new List<ProtoUser>();
    }
}
