/*
 * A battle invite holding a user's id and name, plus a team id.
 */
using ProtoBuf;

namespace com.proto
{
    [ProtoContract]
    public class ProtoInviteBattle
    {
        [ProtoMember(1)] public long userId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public int teamId;
    }
}
