using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// One chat line. channel 0 world, 1 clan; avatar is the avatar id as text; time in unix seconds.
    /// </summary>
    [ProtoContract]
    public class ProtoChat
    {
        [ProtoMember(1)] public int msgId;
        [ProtoMember(2)] public int channel;
        [ProtoMember(3)] public int msgType;
        [ProtoMember(4)] public long userId;
        [ProtoMember(5)] public string name;
        [ProtoMember(6)] public string avatar;
        [ProtoMember(7)] public int vip;
        [ProtoMember(8)] public string message;
        [ProtoMember(9)] public long time;
    }
}
