// Stand-in for the OneSignal push SDK: Init keeps the notification callback, GetIdsAvailable answers on a later
// frame with a user id and no push token, and the tag calls keep the tags in memory.
using System;
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    public delegate void IdsAvailable(string playerID, string pushToken);

    public delegate void TagsReceived(Dictionary<string, object> tags);

    static readonly string userId = Guid.NewGuid().ToString();
    static readonly Dictionary<string, string> tags = new Dictionary<string, string>();

    internal static NotificationReceived notificationDelegate;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
    {
        notificationDelegate = inNotificationDelegate;
    }

    public static void GetIdsAvailable(IdsAvailable inIdsAvailableDelegate)
    {
        if (inIdsAvailableDelegate != null)
        {
            StandInFrames.Later(delegate { inIdsAvailableDelegate(userId, null); });
        }
    }

    public static void SendTag(string key, string value)
    {
        tags[key] = value;
    }

    public static void SendTags(Dictionary<string, string> tagsToSend)
    {
        foreach (KeyValuePair<string, string> tag in tagsToSend)
        {
            tags[tag.Key] = tag.Value;
        }
    }

    public static void DeleteTag(string key)
    {
        tags.Remove(key);
    }

    public static void GetTags(TagsReceived inTagsReceivedDelegate)
    {
        if (inTagsReceivedDelegate != null)
        {
            Dictionary<string, object> copy = new Dictionary<string, object>();
            foreach (KeyValuePair<string, string> tag in tags)
            {
                copy[tag.Key] = tag.Value;
            }
            StandInFrames.Later(delegate { inTagsReceivedDelegate(copy); });
        }
    }
}

// Test only: stands in for the player opening a push notification, which OneSignal hands to the kept callback.
public static class StandInPushNotifications
{
    public static void OpenForTest(string message, Dictionary<string, object> additionalData)
    {
        if (OneSignal.notificationDelegate != null)
        {
            OneSignal.notificationDelegate(message, additionalData, false);
        }
    }
}
