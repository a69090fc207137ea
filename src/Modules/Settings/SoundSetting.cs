/*
 * Keeps a child Toggle in step with SettingsModel.SoundEnabled: the Toggle is read from the model
 * at start and refreshed whenever the model value changes.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class SoundSetting : StrangeBehaviour
    {
        [Inject]
        public SettingsModel SettingsModel { get; set; }

        private Toggle toggle;

        protected override void Start()
        {
            base.Start();
            toggle = GetComponentInChildren<Toggle>();
            toggle.isOn = SettingsModel.SoundEnabled.Value;
            this.SettingsModel.SoundEnabled.ValueChanged += onValueChanged;
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.SettingsModel.SoundEnabled.ValueChanged -= onValueChanged;
        }

        private void onValueChanged()
        {
            toggle.isOn = SettingsModel.SoundEnabled.Value;
        }

        /// <summary>
        /// Flips the Toggle first and then writes its new state to the model, e.g. on becomes off
        /// and SoundEnabled becomes false; the model's change event then sets the Toggle to that
        /// same value.
        /// </summary>
        public void OnClick()
        {
            toggle.isOn = !toggle.isOn;
            this.SettingsModel.SoundEnabled.Value = toggle.isOn;
        }
    }
}
