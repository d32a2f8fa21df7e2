/*
 * Carries the inventory as nine CommonVector fields with tags 1 to 9. Each field starts as an
 * empty vector, so a kind missing from the message reads as no records.
 */
using ProtoBuf;

namespace com.proto
{
    /// <summary>
    /// The inventory, each kind a CommonVector of fixed-size records.
    /// </summary>
    [ProtoContract]
    public class ProtoStorage
    {
        [ProtoMember(1)] public CommonVector hero = new CommonVector();
        [ProtoMember(2)] public CommonVector bomb = new CommonVector();
        [ProtoMember(3)] public CommonVector avatar = new CommonVector();
        [ProtoMember(4)] public CommonVector pet = new CommonVector();
        [ProtoMember(5)] public CommonVector item = new CommonVector();
        [ProtoMember(6)] public CommonVector material = new CommonVector();
        [ProtoMember(7)] public CommonVector petFood = new CommonVector();
        [ProtoMember(8)] public CommonVector accessories = new CommonVector();
        /// <summary>
        /// Renumbering any tag breaks reading data written with the old numbers.
        /// </summary>
        [ProtoMember(9)] public CommonVector stoneUfo = new CommonVector();
    }
}
