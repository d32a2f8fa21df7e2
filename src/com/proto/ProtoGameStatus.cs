using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Status of an activity (hunting, material, world boss).
    /// </summary>
    [ProtoContract]
    public class ProtoGameStatus
    {
        [ProtoMember(1)] public int status;
        [ProtoMember(2)] public long numberAtk;
        [ProtoMember(3)] public ListCommonVector info = new ListCommonVector();
        [ProtoMember(4)] public int cownDown;
        [ProtoMember(5)] public int fee;
    }
}
