using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A team room: its type (RoomModel), host and members.
    /// </summary>
    [ProtoContract]
    public class ProtoTeamStatus
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public long hostId;
        [ProtoMember(3)] public List<ProtoUser> aUser = new List<ProtoUser>();
    }
}
