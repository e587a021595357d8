// Stand-in for the AWS Mobile SDK's Mobile Analytics: one manager per app id that keeps the recorded events in memory.
// The game names the type MobileAnalyticsManager.MobileAnalyticsManager with only `using Amazon.MobileAnalytics;`
// (Unity's old compiler looked into that namespace's sub-namespaces); today's compiler needs the namespace at top level.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Amazon;
using Amazon.CognitoIdentity;

namespace MobileAnalyticsManager
{
    public class MobileAnalyticsManager
    {
        static readonly Dictionary<string, MobileAnalyticsManager> instances = new Dictionary<string, MobileAnalyticsManager>();

        readonly List<CustomEvent> events = new List<CustomEvent>();

        MobileAnalyticsManager(string appId)
        {
            AppId = appId;
        }

        public string AppId { get; private set; }

        // Stand-in only: the events recorded so far, for the host and the tests.
        public ReadOnlyCollection<CustomEvent> StandInRecordedEvents
        {
            get { return events.AsReadOnly(); }
        }

        public static MobileAnalyticsManager GetOrCreateInstance(string appId, CognitoAWSCredentials credentials, RegionEndpoint regionEndpoint)
        {
            string key = appId ?? "";
            MobileAnalyticsManager manager;
            if (!instances.TryGetValue(key, out manager))
            {
                manager = new MobileAnalyticsManager(appId);
                instances[key] = manager;
            }
            return manager;
        }

        public void RecordEvent(CustomEvent customEvent)
        {
            events.Add(customEvent);
        }
    }

    public class CustomEvent
    {
        readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        readonly Dictionary<string, double> metrics = new Dictionary<string, double>();

        public CustomEvent(string eventType)
        {
            EventType = eventType;
        }

        public string EventType { get; private set; }

        public void AddAttribute(string attributeName, string attributeValue)
        {
            attributes[attributeName] = attributeValue;
        }

        public void AddMetric(string metricName, double metricValue)
        {
            metrics[metricName] = metricValue;
        }

        public string GetAttribute(string attributeName)
        {
            string value;
            return attributes.TryGetValue(attributeName, out value) ? value : null;
        }

        public double? GetMetric(string metricName)
        {
            double value;
            return metrics.TryGetValue(metricName, out value) ? value : (double?)null;
        }
    }
}

namespace Amazon.MobileAnalytics
{
    // The scripts only name this namespace in a using line.
    internal static class NamespacePlaceholder
    {
    }
}
