using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Top-up history; nothing of it is shown.
    /// </summary>
    [ProtoContract]
    public class ProtoListTopupHistory
    {
    }
}
