using ProtoBuf;

namespace com.flat
{
    /// <summary>
    /// Flat copy of com.proto.ProtoUnitAdd that the battle core reads (GameScene.protoToflat).
    /// </summary>
    [ProtoContract]
    public class ProtoUnitAdd
    {
        [ProtoMember(1)] public int Id;
        [ProtoMember(2)] public byte Type;
        [ProtoMember(3)] public bool Add;
        [ProtoMember(4)] public Ref<Vec2> Pos = new Ref<Vec2>();
        [ProtoMember(5)] public int[] Avatar = new int[0];
        [ProtoMember(6)] public Ref<ProtoPlayerInfo> PlayerInfo = new Ref<ProtoPlayerInfo>();
    }
}
