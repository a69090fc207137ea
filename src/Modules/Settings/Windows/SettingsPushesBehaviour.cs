/*
 * Shows and changes whether local push notifications are on through the notification service
 * rather than SettingsModel; the Toggle is set from the service at start and after each press.
 */
using Assets.Scripts.Billiards.Modules.DeviceNotifications.LocalNotifications;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsPushesBehaviour : StrangeBehaviour
    {
        [Inject]
        public ILocalNotificationService LocalNotificationService { get; set; }

        private Toggle toggle;
        private Button button;

        protected override void Start()
        {
            base.Start();
            toggle = GetComponentInChildren<Toggle>();
            button = GetComponentInChildren<Button>();
            button.onClick.AddListener(onPressed);

            toggle.isOn = LocalNotificationService.PushesEnabled;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            button.onClick.RemoveListener(onPressed);
        }

        private void onPressed()
        {
            // Asks the service for the opposite of what the Toggle shows, then reads the flag
            // back, so the Toggle shows what the service holds after the write rather than the
            // value requested.
            LocalNotificationService.PushesEnabled = !toggle.isOn;
            toggle.isOn = LocalNotificationService.PushesEnabled;
        }
    }
}
