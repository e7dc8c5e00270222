// Stand-in for UTNotifications' UTNotifications.Manager: plain local-notification stand-in that keeps and logs scheduled notifications.
using System;
using System.Collections.Generic;

namespace UTNotifications {
    public class Manager {
        public static Manager Instance { get; } = new Manager();

        /// <summary>
        /// This event is never raised in this stub, since no notification is ever shown.
        /// UTNotifications raises it when the user opens a notification.
        /// </summary>
        public event Action<ReceivedNotification> OnNotificationClicked;

        // Host/test-readable: the notifications currently scheduled.
        public List<ScheduledNotification> Scheduled { get; } = new List<ScheduledNotification>();

        public bool Initialized { get; private set; }

        Manager() {
        }

        /// <summary>
        /// This stub ignores every argument and always reports success, while the real manager can
        /// return false when initialisation fails.
        /// </summary>
        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false) {
            Initialized = true;
            UnityEngine.Debug.Log("[UTNotifications] Initialize");
            return true;
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id) {
            Add(new ScheduledNotification(id, title, text, triggerInSeconds, 0));
        }

        public void ScheduleNotificationRepeating(int firstTriggerInSeconds, int intervalSeconds, string title, string text, int id) {
            Add(new ScheduledNotification(id, title, text, firstTriggerInSeconds, intervalSeconds));
        }

        public void CancelAllNotifications() {
            Scheduled.Clear();
            UnityEngine.Debug.Log("[UTNotifications] CancelAllNotifications");
        }

        // A new notification with the id of a scheduled one replaces it.
        void Add(ScheduledNotification notification) {
            Scheduled.RemoveAll(s => s.id == notification.id);
            Scheduled.Add(notification);
            UnityEngine.Debug.Log(string.Format("[UTNotifications] Scheduled id {0} in {1} s (repeat {2} s): {3} / {4}",
                notification.id, notification.triggerInSeconds, notification.intervalSeconds, notification.title, notification.text));
        }
    }

    public class ScheduledNotification {
        public readonly int id;
        public readonly string title;
        public readonly string text;
        public readonly int triggerInSeconds;
        public readonly int intervalSeconds;

        public ScheduledNotification(int id, string title, string text, int triggerInSeconds, int intervalSeconds) {
            this.id = id;
            this.title = title;
            this.text = text;
            this.triggerInSeconds = triggerInSeconds;
            this.intervalSeconds = intervalSeconds;
        }
    }

    public class ReceivedNotification {
        public string title;
        public string text;
        public int id;
        public IDictionary<string, string> userData;
    }
}
