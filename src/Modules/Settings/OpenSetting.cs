/*
 * Button that dispatches the open-settings signal and hides itself while SettingsModel reports the
 * settings as displayed. It shows itself again when that flag turns false.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class OpenSetting : StrangeBehaviour
    {
        [Inject]
        public OpenSettingsWindowSignal OpenSettingsWindowSignal { get; set; }

        [Inject]
        public SettingsModel SettingsModel { get; set; }

        protected override void Start()
        {
            base.Start();
            SettingsModel.SettingsDisplayed.ValueChanged += onSettingsDisplayedChanged;
        }

        protected override void OnDestroy()
        {
            SettingsModel.SettingsDisplayed.ValueChanged -= onSettingsDisplayedChanged;
            base.OnDestroy();
        }

        private void onSettingsDisplayedChanged()
        {
            // Runs only on changes, so visibility is not synced at Start and keeps its scene state
            // until the flag first changes.
            gameObject.SetActive(!SettingsModel.SettingsDisplayed);
        }

        public void OnClick()
        {
            OpenSettingsWindowSignal.Dispatch();
        }
    }
}
