using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Helpers
{
    public enum NotificationsID
    {
        ENERGY = 1,
        DAILY_BONUS,
        CUSTOM1,
        CUSTOM2,
        CUSTOM3
    }

    public class NotificationData
    {
        public NotificationsID id;
        public string title;
        public string message;
        public long delay;

        public NotificationData(NotificationsID id, string title, string message, long delay)
        {
            this.id = id;
            this.title = title;
            this.message = message;
            this.delay = delay;
        }
    }

    // Hands local notifications to the device. There is no device notification service here,
    // so it keeps what is scheduled: one notification per id, a new one replacing the old.
    public static class LocalNotification
    {
        private static List<NotificationData> scheduled = new List<NotificationData>();

        public static ReadOnlyCollection<NotificationData> Scheduled
        {
            get { return scheduled.AsReadOnly(); }
        }

        public static void SendNotification(NotificationData data)
        {
            CancelNotification(data.id);
            scheduled.Add(data);
        }

        public static void CancelNotification(NotificationsID id)
        {
            scheduled.RemoveAll(item => item.id == id);
        }
    }
}
