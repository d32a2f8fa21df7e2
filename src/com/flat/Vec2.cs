/*
 * Protobuf contract for a 2D float position, fields 1 and 2.
 */
using ProtoBuf;

namespace com.flat
{
    [ProtoContract]
    public class Vec2
    {
        [ProtoMember(1)] public float X;
        [ProtoMember(2)] public float Y;
    }
}
