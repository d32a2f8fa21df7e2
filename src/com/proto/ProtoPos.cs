using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A world position.
    /// </summary>
    [ProtoContract]
    public class ProtoPos
    {
        [ProtoMember(1)] public float x;
        [ProtoMember(2)] public float y;
    }
}
