/*
 * Cancels every local notification through the injected notification service when the command
 * executes.
 */
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.DeviceNotifications.LocalNotifications {
	public class ResetLocalNotificationsCommand : Command {
		[Inject]
		public ILocalNotificationService localNotificationService { get; set; }

		public override void Execute () {
			this.localNotificationService.CancelAllNotifications();
		}
	}
}
