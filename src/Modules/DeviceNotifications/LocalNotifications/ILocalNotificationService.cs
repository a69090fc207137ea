/*
 * Cancels scheduled local notifications and toggles whether pushes are enabled.
 */
namespace Assets.Scripts.Billiards.Modules.DeviceNotifications.LocalNotifications {
	public interface ILocalNotificationService {
		void CancelAllNotifications();
		bool PushesEnabled { get; set; }
	}
}
