namespace k2gs
{
    /// <summary>
    /// Event ids of replies, equal to the service ids of their requests.
    /// </summary>
    public class KEvent
    {
        public const int EVENT_TOP_BOSS_DETAIL = 41;
        public const int EVENT_GET_FIRST_TIME = 57;
        public const int EVENT_EQUIP_IN_BATTLE = 68;
        public const int EVENT_FIND_FRIEND = 83;
        public const int EVENT_GET_ALL_FRIEND = 84;
    }
}
