using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// Body of every client request: the login session and one action per service.
    /// </summary>
    [ProtoContract]
    public class RequestData
    {
        [ProtoMember(1)] public string session;
        [ProtoMember(2)] public List<Action> actions = new List<Action>();
    }
}
