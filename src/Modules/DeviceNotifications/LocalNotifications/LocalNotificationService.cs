/*
 * Wraps the UTNotifications manager to schedule, post and cancel local notifications whose title
 * and text are vocabulary keys resolved through VocabularyService. Each string notification id is
 * mapped to an int by its position in an in-memory list, so the same string gets the same int for
 * the service's lifetime. Every notification carries user data with its string id and title key,
 * which the click handler turns into a NotificationData sent on AppOpenedFromNotificationSignal.
 * Initialize runs after injection and subscribes to clicks before starting the manager.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Controllers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Services;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DeviceNotifications.LocalNotifications {
	public class LocalNotificationService : ILocalNotificationService {

		/// <summary>
		/// Keys of the user data attached to each notification; OnNotificationClicked reads back
		/// the same two.
		/// </summary>
		private const string NOTIFICATION_ID_FIELD = "notification_id";
		private const string IDS_FIELD = "ids";

		/// <summary>
		/// A string id's position in this list is the int id given to the manager; entries are
		/// never removed, so ids stay stable.
		/// </summary>
		private List<string> notificationIds = new List<string>();
		private string DEFAULT_PUSH_PROFILE = "default_push_pool";

		public LocalNotificationService () {
			this.IsInitialized = false;
		}
				
		[Inject]
		public AppOpenedFromNotificationSignal AppOpenedFromNotificationSignal { get; set; }

		[Inject]
		public IVocabularyService VocabularyService { get; set; }

		private UTNotifications.Manager NotificationManager {
			get {
				return UTNotifications.Manager.Instance;
			}
		}

		public bool IsInitialized { get; private set; }

		[PostConstruct]
		public void Initialize () {
			this.IsInitialized = true;
			// Subscribing first means the handler is in place by the time the manager starts.
			NotificationManager.OnNotificationClicked += OnNotificationClicked;
			NotificationManager.Initialize (true, 0, false);
		}

		public void ScheduleNotification(string notificationId, DateTime triggerTime, string titleIds, string textIds) {
			int internalNotificationId = SetAndGetInternalNotificationId (notificationId);
			// The title key, not the text key, is stored in the ids field.
			Dictionary<string, string> userData = CreateUserData (notificationId, titleIds);
			NotificationManager.ScheduleNotification (
				triggerTime,
				VocabularyService.GetIDS(titleIds),
				VocabularyService.GetIDS(textIds),
				internalNotificationId,
				userData,
				DEFAULT_PUSH_PROFILE
			);
		}

		public void ScheduleNotificationRepeating(string notificationId, DateTime triggerTime, int intervalInSeconds, string titleIds, string textIds) {
			int internalNotificationId = SetAndGetInternalNotificationId (notificationId);
			// Same user data as a one-off notification, so clicks on repeats are reported the same
			// way.
			Dictionary<string, string> userData = CreateUserData (notificationId, titleIds);
			NotificationManager.ScheduleNotificationRepeating (
				triggerTime,
				intervalInSeconds,
				VocabularyService.GetIDS(titleIds),
				VocabularyService.GetIDS(textIds),
				internalNotificationId,
				userData,
				DEFAULT_PUSH_PROFILE
			);
		}

		public void ScheduleNotificationRepeatingNTimes(
				string notificationIdBase,
				DateTime triggerTime,
				int intervalInSeconds,
				int times,
				string titleIds,
			 	string textIds) {
			for (int iteration = 0; iteration < times; iteration++) {
				// Trigger times step by the interval. For example, an interval of 3600 with times
				// 3 gives offsets of 0, 3600 and 7200 seconds with ids base_0, base_1 and base_2;
				// times of zero or less schedules nothing.
				DateTime timeOfTrigger = triggerTime.AddSeconds (iteration * intervalInSeconds);
				ScheduleNotification (notificationIdBase + "_" + iteration, timeOfTrigger, titleIds, textIds);
			}
		}

		private Dictionary<string, string> CreateUserData (string notificationId, string ids) {
			Dictionary<string, string> userData = new Dictionary<string, string> ();
			userData.Add (NOTIFICATION_ID_FIELD, notificationId);
			userData.Add (IDS_FIELD, ids);
			return userData;
		}

		private int SetAndGetInternalNotificationId (string notificationId) {
			// The lookup is linear: a first call for "a" then "b" gives 0 and 1, and asking for
			// "a" again returns 0.
			int internalId = notificationIds.IndexOf (notificationId);
			if (internalId < 0) {
				notificationIds.Add (notificationId);
				return notificationIds.Count - 1;
			} else {
				return internalId;
			}
		}
		
		private void OnNotificationClicked (UTNotifications.ReceivedNotification notification) {
			// Indexing userData throws KeyNotFoundException for a notification that lacks either
			// field.
			NotificationData notificationData = new NotificationData (
				notification.userData[NOTIFICATION_ID_FIELD],
				notification.userData[IDS_FIELD]
			);
			AppOpenedFromNotificationSignal.Dispatch (notificationData);
		}

		public void SendNotification(string notificationId, string titleIds, string textIds) {
			// Posts immediately but still registers the id, so a later schedule with the same
			// string reuses its int.
			int internalNotificationId = SetAndGetInternalNotificationId (notificationId);

			Dictionary<string, string> userData = CreateUserData (notificationId, titleIds);

			NotificationManager.PostLocalNotification (
				VocabularyService.GetIDS (titleIds),
				VocabularyService.GetIDS (textIds),
				internalNotificationId,
				userData,
				DEFAULT_PUSH_PROFILE
			);
		}

		public void CancelAllNotifications() {
			NotificationManager.CancelAllNotifications ();
		}

		public bool PushesEnabled {
			get {
				// Reads and writes the manager's enabled flag directly on each access, with
				// nothing cached here.
				return UTNotifications.Manager.Instance.NotificationsEnabled ();
			}
			set {
				UTNotifications.Manager.Instance.SetNotificationsEnabled (value);
			}
		}
	}
}
