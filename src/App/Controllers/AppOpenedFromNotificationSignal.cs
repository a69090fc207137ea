/*
 * Signal carrying the notification data when the app opens from a notification.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Controllers
{
    public class AppOpenedFromNotificationSignal : Signal<NotificationData> { }
}
