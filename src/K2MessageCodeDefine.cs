/// <summary>
/// Clan service ids.
/// </summary>
public class K2MessageCodeDefine
{
    /// <summary>
    /// Each id aliases a BemConstants code, so both names carry the same value.
    /// </summary>
    public const int CLAN_REMOVE_MEMBER = BemConstants.CLAN_KICK;
    public const int CLAN_LIST_MEMBER = BemConstants.CLAN_MEMBER_LIST;
    public const int CLAN_FIND = BemConstants.CLAN_SEARCH;
    public const int CLAN_TOP = BemConstants.CLAN_TOP;
    public const int CLAN_SET_POSITION = BemConstants.CLAN_SET_POSITION;
    /// <summary>
    /// The names CLAN_GOI_Y and CLAN_INFO differ from their sources; only the values matter.
    /// </summary>
    public const int CLAN_GOI_Y = BemConstants.CLAN_SUGGESTION;
    public const int CLAN_INFO = BemConstants.YOUR_CLAN_STATUS;
    /// <summary>
    /// This aliases SYNC_MONEYS, a code outside the CLAN_ group.
    /// </summary>
    public const int GET_WALLET_MONEY = BemConstants.SYNC_MONEYS;
}
