using System;
using System.IO;
using ProtoBuf.Meta;

/// <summary>
/// The message serializer: protobuf-net's runtime model over the [ProtoContract] classes.
/// </summary>
public class PbMethodSerializer
{
    public object Deserialize(Stream source, object value, Type type)
    {
        return RuntimeTypeModel.Default.Deserialize(source, value, type);
    }

    public void Serialize(Stream dest, object value)
    {
        RuntimeTypeModel.Default.Serialize(dest, value);
    }
}
