/*
 * Queues lobby notifications and dispatches them one at a time. Each is sent five seconds after a
 * trigger, and only while the app is in a lobby selection state with no windows open. Enqueueing,
 * an app state change and the all-windows-closed signal each try to schedule a show. Dispatch goes
 * out through NewNotification.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Notifications;
using Assets.Scripts.Billiards.Modules.Notifications.PopupContent;
using Assets.Scripts.Billiards.Modules.Notifications.Popups;
using Assets.Scripts.Common.Dialog;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.implicitBind.api;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Notifications
{
	public class LobbyNotificationManagerModel
	{
		[Inject]
		public WindowManagerModel WindowManagerModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public App.Signals.NewNotificationSignal<InviteFromOponentNotification> NewNotification { get; set; }

		[Inject]
		public AllWindowClosedSignal WindowDeactivatedSignal { get; set; }

		public int Count
		{
			get
			{
				return notifications.Count;
			}
		}

		/// <summary>
		/// Holds notifications in FIFO order. They are removed only when one is actually
		/// dispatched.
		/// </summary>
		private Queue<INotification> notifications = new Queue<INotification>();
		private float notificationShowDelay = 5f;
		/// <summary>
		/// Non-null while a delayed show is pending. This blocks a second one from being scheduled.
		/// </summary>
		private Tween showNotificationTween;
		
		[PostConstruct]
		public void Init()
		{
			AppStateModel.FSM.StateChanged += HandleStateChanged;
			WindowDeactivatedSignal.AddListener(TryShowingNotification);
		}

		/// <summary>
		/// The finalizer unsubscribes and kills any pending delayed call.
		/// </summary>
		~LobbyNotificationManagerModel()
		{
			AppStateModel.FSM.StateChanged -= HandleStateChanged;
			WindowDeactivatedSignal.RemoveListener(TryShowingNotification);

			if (showNotificationTween != null)
			{
				showNotificationTween.Kill();
			}
		}

		public void EnqueueNotification(INotification newNotification)
		{
			notifications.Enqueue(newNotification);
			TryShowingNotification();
		}

		private void HandleStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
		{
			TryShowingNotification();
		}

		private void TryShowingNotification()
		{
			if (ShouldShowNotification())
			{
				showNotificationTween = DOVirtual.DelayedCall(notificationShowDelay, DequeueAndShowNotification);
			}
		}

		private bool IsInProperState()
		{
			switch (AppStateModel.FSM.CurrentState)
			{
				case AppStates.GAME_SELECT:
				case AppStates.GAME_MODE_SELECT:
				case AppStates.TABLE_SELECT:
					return true;
				default:
					return false;
			}
		}

		private bool CanShowNotification()
		{
			// Requires both no pending delayed show and at least one queued item.
			return showNotificationTween == null && Count > 0;
		}

		private bool ShouldShowNotification()
		{
			return IsInProperState() && CanShowNotification() && WindowManagerModel.Count == 0;
		}

		private void DequeueAndShowNotification()
		{
			// The conditions are checked again when the delay ends, because the state or windows
			// may have changed during those five seconds. If the check fails, the item stays
			// queued until the next trigger. After a dispatch, the next item also waits for a new
			// trigger.
			showNotificationTween = null;
			if (!ShouldShowNotification())
			{
				return;
			}

			INotification notification = notifications.Dequeue();
			// Every queued item must be an InviteFromOponentNotification, otherwise this cast
			// throws.
			NewNotification.Dispatch((InviteFromOponentNotification)notification);
		}
	}
}
