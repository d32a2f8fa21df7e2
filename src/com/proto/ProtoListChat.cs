using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Chat lines, newest first.
    /// </summary>
    [ProtoContract]
    public class ProtoListChat
    {
        [ProtoMember(1)] public List<ProtoChat> aChat = new List<ProtoChat>();
    }
}
