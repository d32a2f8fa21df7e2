/// <summary>
/// Clan war service ids.
/// </summary>
public class Protocol
{
    /// <summary>
    /// Each name is an alias of a BemConstants service id, so clan war code compares against the
    /// same values the lobby code uses.
    /// </summary>
    public const int OUT_ROOM_WAR_CLAN = BemConstants.MAP_WAR_STATUS;
    public const int RANK_TOP_WAR_CLAN = BemConstants.TOP_CLAN_WAR_CLAN;
    public const int RANK_TOP_WAR_CLAN_PRO = BemConstants.TOP_PERSON_WAR_CLAN;
    public const int LOAD_CHAT_WAR_CLAN = BemConstants.CHAT_LIST_WAR_CLAN;
    public const int CHAT_WAR_CLAN = BemConstants.CHAT_WAR_CLAN;
    public const int TO_SEARCH_WAR_CLAN = BemConstants.MATCH_BATTLE_WAR_CLAN;
    public const int SONG_NGUYEN_TOP_STATISTICAL = BemConstants.STATISTICAL_WAR_CLAN;
    public const int BXH_WAR_CLAN = BemConstants.RANK_WAR_CLAN;
}
