/*
 * Protobuf contract for one battle player, with lists held as arrays plus lengths and the aPoint
 * stats as named fields from Speed to isZombie.
 */
using ProtoBuf;

namespace com.flat
{
    /// <summary>
    /// Flat copy of com.proto.ProtoPlayerInfo, aPoint spread into named fields.
    /// </summary>
    [ProtoContract]
    public class ProtoPlayerInfo
    {
        [ProtoMember(1)] public long Id;
        [ProtoMember(2)] public string Name;
        [ProtoMember(3)] public int Team;
        [ProtoMember(4)] public int[] Avatar = new int[0];
        [ProtoMember(5)] public int AvatarLength;
        [ProtoMember(6)] public int[] AItem = new int[0];
        [ProtoMember(7)] public int AItemLength;
        [ProtoMember(8)] public int Speed;
        [ProtoMember(9)] public int MaxHp;
        [ProtoMember(10)] public int Damage;
        [ProtoMember(11)] public int BombNum;
        /// <summary>
        /// This is the bomb blast length, not an array length like AvatarLength.
        /// </summary>
        [ProtoMember(12)] public int BombLength;
        [ProtoMember(13)] public int isZombie;
    }
}
