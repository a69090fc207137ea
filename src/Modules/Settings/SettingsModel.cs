/*
 * Holds the player's settings as observable values, with defaults set in the constructor: music,
 * sound, chat and auto-reconnect on, and left hand and settings-displayed off. Any change to the
 * five persisted values restarts a 2 s timer. When the timer runs out, all five are sent together
 * through PlayerService, so rapid toggles become one save. SettingsDisplayed is not subscribed, so
 * it is never persisted.
 */
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class SettingsModel
    {
        public NotifiableValue<bool> SettingsDisplayed;
        public NotifiableValue<bool> MusicEnabled;
        public NotifiableValue<bool> SoundEnabled;
        public NotifiableValue<bool> ChatEnabled;
        public NotifiableValue<bool> AutoReconnectEnabled;
        public NotifiableValue<bool> LeftHand;

        [Inject]
        public IPlayerService PlayerService { get; set; }

        public SettingsModel()
        {
            SettingsDisplayed = new NotifiableValue<bool>(false);
            MusicEnabled = new NotifiableValue<bool>(true);
            SoundEnabled = new NotifiableValue<bool>(true);
            ChatEnabled = new NotifiableValue<bool>(true);
            AutoReconnectEnabled = new NotifiableValue<bool>(true);
            LeftHand = new NotifiableValue<bool>(false);

            MusicEnabled.ValueChanged += onSettingChanged;
            SoundEnabled.ValueChanged += onSettingChanged;
            ChatEnabled.ValueChanged += onSettingChanged;
            AutoReconnectEnabled.ValueChanged += onSettingChanged;
            LeftHand.ValueChanged += onSettingChanged;
        }

        private void onSettingChanged()
        {
            // Cancels any pending save before scheduling a new one. For example, changes at 0 s
            // and 1.5 s give a single save at 3.5 s.
            DOTween.Kill(this);
            Tween t = DOVirtual.DelayedCall(2f, onDelayOver).SetTarget(this);
        }

        private void onDelayOver()
        {
            // Sends the values current when the timer fires, not the values at the time of the
            // change.
            PlayerService.SetSettings(MusicEnabled.Value, SoundEnabled.Value, ChatEnabled.Value, AutoReconnectEnabled.Value, LeftHand.Value);
        }
    }
}
