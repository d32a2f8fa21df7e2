/// <summary>
/// Clan service ids.
/// </summary>
public class K2MessageCodeDefine
{
    public const int CLAN_REMOVE_MEMBER = 154;
    public const int CLAN_LIST_MEMBER = 166;
    public const int CLAN_FIND = 167;
    public const int CLAN_TOP = 168;
    public const int CLAN_SET_POSITION = 170;
    public const int CLAN_GOI_Y = 173;
    public const int CLAN_INFO = 175;
    public const int GET_WALLET_MONEY = 505;
}
