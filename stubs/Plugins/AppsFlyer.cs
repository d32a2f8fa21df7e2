// Stand-in for the AppsFlyer attribution SDK: no tracking service here, the settings are dropped.
public class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { }
    public static void setAppID(string appID) { }
}
