/*
 * Binds a settings row to SettingsModel.SoundEnabled: the row's Button flips the child Toggle and
 * writes its state to the model, and later changes of the model value are copied back into the
 * Toggle.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsSoundBehaviour : StrangeBehaviour
    {
        [Inject]
        public SettingsModel SettingsModel { get; set; }

        private Toggle toggle;
        private Button button;

        protected override void Start()
        {
            base.Start();
            toggle = GetComponentInChildren<Toggle>();
            button = GetComponentInChildren<Button>();
            button.onClick.AddListener(onPressed);

            toggle.isOn = SettingsModel.SoundEnabled.Value;
            this.SettingsModel.SoundEnabled.ValueChanged += onValueChanged;
        }

        /// <summary>
        /// Both subscriptions made in Start are undone here, so a destroyed row is no longer called
        /// by the Button or by the shared model.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            button.onClick.RemoveListener(onPressed);
            this.SettingsModel.SoundEnabled.ValueChanged -= onValueChanged;
        }

        private void onPressed()
        {
            toggle.isOn = !toggle.isOn;
            this.SettingsModel.SoundEnabled.Value = toggle.isOn;
        }

        private void onValueChanged()
        {
            toggle.isOn = SettingsModel.SoundEnabled.Value;
        }
    }
}
