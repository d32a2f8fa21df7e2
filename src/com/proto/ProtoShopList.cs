using System.Collections.Generic;
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// A shop tab; timeout and feeRefresh in seconds / gems (feeRefresh < 0 = no refresh).
    /// </summary>
    [ProtoContract]
    public class ProtoShopList
    {
        [ProtoMember(1)] public int shopType;
        [ProtoMember(2)] public long timeout;
        [ProtoMember(3)] public long feeRefresh;
        [ProtoMember(4)] public List<ProtoShop> aShop = new List<ProtoShop>();
    }
}
