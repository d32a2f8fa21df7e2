using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// One shop row; priceType 0 not for sale, 1 gold, 2 gem, 3 boss token, 4 medal.
    /// </summary>
    [ProtoContract]
    public class ProtoShop
    {
        [ProtoMember(1)] public int imageId;
        [ProtoMember(2)] public int type;
        [ProtoMember(3)] public long number;
        [ProtoMember(4)] public int vipRequired;
        [ProtoMember(5)] public long price;
        [ProtoMember(6)] public int priceType;
        [ProtoMember(7)] public float saleoff;
    }
}
