// Stand-in for the ValuePotion analytics SDK: no service here, events are dropped.
public class ValuePotionManager
{
    public static void Initialize() { }
    public static void TrackEvent(string eventName) { }
}
