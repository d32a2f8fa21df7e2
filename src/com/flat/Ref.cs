using ProtoBuf;

namespace com.flat
{
    /// <summary>
    /// Holds a sub-table of a flat unit (read and written through Value).
    /// </summary>
    [ProtoContract]
    public class Ref<T> where T : new()
    {
        [ProtoMember(1)] public T Value = new T();
    }
}
