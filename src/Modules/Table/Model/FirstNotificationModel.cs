/*
 * Records the arguments of the first notification signal raised after construction. A one-shot
 * listener means later notifications do not overwrite them.
 */
using Assets.Scripts.Billiards.Modules.Table.Notifications;
using Assets.Scripts.Billiards.Modules.Table.Signals;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class FirstNotificationModel
	{
		[Inject]
		public NotificationSignal NotificationSignal { get; set; }

		public NotificationTypes Notification {get; set;}

		public int Side {get; set;}
		public bool WhiteInHand { get; set; }

		[PostConstruct]
		public void Initialize ()
		{
			// Runs after injection, so the signal is already set when the listener is added.
			NotificationSignal.AddOnce (onFirstNotification);
		}

		void onFirstNotification (NotificationTypes arg1, int arg2, bool arg3)
		{
			Notification = arg1;
			Side = arg2;
			WhiteInHand = arg3;
		}
	}
}
