// Stand-in for the AppsFlyer attribution SDK: no tracking service here, the settings are only kept.
public class AppsFlyer
{
    static string devKey, appId;

    public static void setAppsFlyerKey(string key) { devKey = key; }
    public static void setAppID(string appID) { appId = appID; }
}
