/*
 * Protobuf contract for a 2D float position, x then y.
 */
using ProtoBuf;

namespace com.proto
{
    [ProtoContract]
    public class ProtoPos
    {
        [ProtoMember(1)] public float x;
        [ProtoMember(2)] public float y;
    }
}
