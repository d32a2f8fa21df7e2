/// <summary>
/// Event ids of lobby replies, equal to the service ids of the requests that ask for them.
/// </summary>
public class SessionBase
{
    public const int EVENT_ID_TEAM_STATUS = 34;
    public const int EVENT_ID_INVENTORY_LIST = 63;
    public const int EVENT_ID_SHOP_GET_LIST_HERO = 64;
    public const int EVENT_ID_HERO_LIST = 60;
    public const int EVENT_ID_DATA_HOME_CHAT = 96;
    public const int EVENT_ID_INBOX_ACTIVE_GIFT = 115;
    public const int EVENT_ID_ACTIVE_ACCEPT_GIFT = 116;
    public const int EVENT_ID_TRACKING_LOG = 123;
    public const int EVENT_ID_STATUS_YOUR_CLAN = 174;
    public const int EVENT_ID_CLAN_GET_INFO = 175;
    public const int EVENT_ID_ANOTHER_USER_LOGIN = 503;
}
