// Stand-in for the AppsFlyer SDK (install attribution and in-app events): nothing leaves the machine;
// it keeps the dev key, the launches and the events it was given, for the host and the tests.
using System.Collections.Generic;
using System.Collections.ObjectModel;

public static class AppsFlyer
{
    static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public static string StandInDevKey { get; private set; }

    public static int StandInLaunches { get; private set; }

    public static ReadOnlyCollection<KeyValuePair<string, Dictionary<string, string>>> StandInTrackedEvents
    {
        get { return events.AsReadOnly(); }
    }

    public static void setAppsFlyerKey(string key)
    {
        StandInDevKey = key;
    }

    public static void trackAppLaunch()
    {
        StandInLaunches++;
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, new Dictionary<string, string>(eventValues)));
    }
}
