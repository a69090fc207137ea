// Stand-in for the UTNotifications plug-in (local device notifications): records what is posted and scheduled
// (Scheduled; the same id replaces the earlier one), cancels them, and raises OnNotificationClicked only
// when its caller calls Click(id), as a tap on a shown notification would.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
	public class ReceivedNotification
	{
		public int id;
		public string title, text, profile;
		public DateTime triggerTime;
		public int intervalSeconds;
		public IDictionary<string, string> userData;
	}

	public class Manager
	{
		public static readonly Manager Instance = new Manager();
		public readonly List<ReceivedNotification> Scheduled = new List<ReceivedNotification>();
		public event Action<ReceivedNotification> OnNotificationClicked;
		bool enabled = true;

		public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
		{
			// Every argument is ignored, nothing is set up and the result is always true; the
			// plug-in can return false when it fails to initialize.
			return true;
		}

		public void PostLocalNotification(string title, string text, int id, IDictionary<string, string> userData, string notificationProfile)
		{
			// Nothing is shown: the notification is only recorded as due now, where the plug-in
			// would display it at once.
			ScheduleNotificationRepeating(DateTime.Now, 0, title, text, id, userData, notificationProfile);
		}

		public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile)
		{
			ScheduleNotificationRepeating(triggerDateTime, 0, title, text, id, userData, notificationProfile);
		}

		public void ScheduleNotificationRepeating(DateTime firstTriggerDateTime, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile)
		{
			if (!enabled)
			{
				return;
			}
			Scheduled.RemoveAll(n => n.id == id);
			Scheduled.Add(new ReceivedNotification { id = id, title = title, text = text, profile = notificationProfile, triggerTime = firstTriggerDateTime, intervalSeconds = intervalSeconds, userData = userData });
		}

		public void CancelAllNotifications()
		{
			Scheduled.Clear();
		}

		public bool NotificationsEnabled()
		{
			return enabled;
		}

		public void SetNotificationsEnabled(bool enabled)
		{
			this.enabled = enabled;
		}

		public void Click(int id)
		{
			ReceivedNotification notification = Scheduled.Find(n => n.id == id);
			if (notification != null && OnNotificationClicked != null)
			{
				OnNotificationClicked(notification);
			}
		}
	}
}
