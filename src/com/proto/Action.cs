using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// One service call inside RequestData / ResponseData; data is unset when there is no payload.
    /// </summary>
    [ProtoContract]
    public class Action
    {
        [ProtoMember(1)] public int service;
        [ProtoMember(2)] public byte[] data;
    }
}
