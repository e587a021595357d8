/*
 * Builds an AWS Mobile Analytics custom event for each kind of record (a category event, a screen
 * view, a purchase) and passes it to Record along with a readable summary. Record looks up the
 * scene's GameManager on every call. It sends the event through the platform's Analytics client
 * only when the whole chain down to that client exists. Otherwise it logs just the summary, and
 * the event itself is dropped rather than queued.
 */
using UnityEngine;
using Amazon.MobileAnalytics;

// Records the game's analytics (events, screens, purchases) with the backend platform's AWS Mobile Analytics client.
// Until the platform is ready they only go to the log.
public static class AnalyticsManager
{
    public static void logEvent(string category, string action, string label, string value)
    {
        MobileAnalyticsManager.CustomEvent customEvent = new MobileAnalyticsManager.CustomEvent(category);
        customEvent.AddAttribute("action", action);
        customEvent.AddAttribute("label", label);
        customEvent.AddAttribute("value", value);
        // The summary joins the four parts with slashes, e.g. "shop / buy / sword / 1", and Record
        // uses it only when it logs instead of sending.
        Record(customEvent, category + " / " + action + " / " + label + " / " + value);
    }

    public static void logScreen(string screenName)
    {
        MobileAnalyticsManager.CustomEvent customEvent = new MobileAnalyticsManager.CustomEvent("screen");
        customEvent.AddAttribute("name", screenName);
        Record(customEvent, "screen " + screenName);
    }

    public static void logTransaction(string transactionId, string type, double price, string itemName, string itemId, string currencyCode)
    {
        MobileAnalyticsManager.CustomEvent customEvent = new MobileAnalyticsManager.CustomEvent("transaction");
        customEvent.AddAttribute("transaction-id", transactionId);
        customEvent.AddAttribute("type", type);
        customEvent.AddAttribute("item-name", itemName);
        customEvent.AddAttribute("item-id", itemId);
        customEvent.AddAttribute("currency-code", currencyCode);
        // Price is the only numeric metric; every other field travels as a string attribute.
        customEvent.AddMetric("price", price);
        Record(customEvent, "transaction " + itemId + " " + price + " " + currencyCode);
    }

    static void Record(MobileAnalyticsManager.CustomEvent customEvent, string description)
    {
        GameManager gameManager = Object.FindObjectOfType<GameManager>();

        if (gameManager != null && gameManager.amazonManager != null && gameManager.amazonManager.platform != null
            && gameManager.amazonManager.platform.Analytics != null)
        {
            gameManager.amazonManager.platform.Analytics.RecordEvent(customEvent);
        }
        else
        {
            Debug.Log("Analytics: " + description);
        }
    }
}
