using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Body of every "K2" frame from the server; each action becomes one event.
    /// </summary>
    [ProtoContract]
    public class ResponseData
    {
        [ProtoMember(1)] public List<Action> actions = new List<Action>();
    }
}
