/// <summary>
/// Clan war service ids.
/// </summary>
public class Protocol
{
    public const int OUT_ROOM_WAR_CLAN = 219;
    public const int RANK_TOP_WAR_CLAN = 223;
    public const int RANK_TOP_WAR_CLAN_PRO = 224;
    public const int LOAD_CHAT_WAR_CLAN = 226;
    public const int CHAT_WAR_CLAN = 227;
    public const int TO_SEARCH_WAR_CLAN = 228;
    public const int SONG_NGUYEN_TOP_STATISTICAL = 230;
    public const int BXH_WAR_CLAN = 235;
}
