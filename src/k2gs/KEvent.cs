namespace k2gs
{
    /// <summary>
    /// Event ids of replies, equal to the service ids of their requests.
    /// </summary>
    public class KEvent
    {
        public const int EVENT_TOP_BOSS_DETAIL = BemConstants.TOP_BOSS;
        public const int EVENT_GET_FIRST_TIME = BemConstants.SELECT_FIRST_CHARACTER;
        public const int EVENT_EQUIP_IN_BATTLE = BemConstants.CHOOSE_BATTLE_ITEM;
        public const int EVENT_FIND_FRIEND = BemConstants.FIND_FRIENDS;
        public const int EVENT_GET_ALL_FRIEND = BemConstants.FRIENDS_USER;
    }
}
