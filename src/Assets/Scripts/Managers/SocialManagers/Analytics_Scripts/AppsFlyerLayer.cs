using System.Collections.Generic;

// The game's calls to AppsFlyer (install attribution): the start, then the custom events (AppsFlyerEvents).
public static class AppsFlyerLayer
{
    public const string APPSFLYER_DEV_KEY = "YOUR_APPSFLYER_DEV_KEY";

    public static void Init()
    {
        AppsFlyer.setAppsFlyerKey(APPSFLYER_DEV_KEY);
        AppsFlyer.trackAppLaunch();
    }

    public static void CustomEvent(string eventName, Dictionary<string, string> eventValues)
    {
        AppsFlyer.trackRichEvent(eventName, eventValues != null ? eventValues : new Dictionary<string, string>());
    }
}
