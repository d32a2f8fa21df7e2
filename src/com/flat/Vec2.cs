using ProtoBuf;

namespace com.flat
{
    /// <summary>
    /// A world position.
    /// </summary>
    [ProtoContract]
    public class Vec2
    {
        [ProtoMember(1)] public float X;
        [ProtoMember(2)] public float Y;
    }
}
