/// <summary>
/// Event ids of lobby replies, equal to the service ids of the requests that ask for them.
/// </summary>
public class SessionBase
{
    public const int EVENT_ID_TEAM_STATUS = BemConstants.TEAM_STATUS;
    public const int EVENT_ID_INVENTORY_LIST = BemConstants.INVENTORY_LIST_ITEM;
    public const int EVENT_ID_SHOP_GET_LIST_HERO = BemConstants.SHOP_LIST;
    public const int EVENT_ID_HERO_LIST = 60;
    public const int EVENT_ID_DATA_HOME_CHAT = BemConstants.HOME_CHAT_HISTORY;
    public const int EVENT_ID_INBOX_ACTIVE_GIFT = BemConstants.ACTIVE_GIFT_STATUS;
    public const int EVENT_ID_ACTIVE_ACCEPT_GIFT = BemConstants.ACTIVE_GIFT_GET;
    public const int EVENT_ID_TRACKING_LOG = BemConstants.BATTLE_HISTORY;
    public const int EVENT_ID_STATUS_YOUR_CLAN = BemConstants.KICK_NOTIFY;
    public const int EVENT_ID_CLAN_GET_INFO = BemConstants.YOUR_CLAN_STATUS;
    public const int EVENT_ID_ANOTHER_USER_LOGIN = BemConstants.DUPLICATE_LOGIN;
}
