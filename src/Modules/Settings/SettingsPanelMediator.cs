/*
 * Connects the settings panel view to two app-wide signals: a settings button click toggles the
 * panel open or shut, and a close-settings signal hides it only when it is showing. Both listeners
 * are added on register and removed on remove, so a removed view is no longer called by either
 * signal.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class SettingsPanelMediator : Mediator
    {
        [Inject]
        public SettingsPanel View { get; set; }
        [Inject]
        public SettingsButtonClickedSignal SettingsButtonClickedSignal { get; set; }
        [Inject]
        public CloseSettingsSignal CloseSettingsSignal { get; set; }
        public override void OnRegister()
        {
            SettingsButtonClickedSignal.AddListener(OnSettingsButtonClicked);
            CloseSettingsSignal.AddListener(HideViewIfShown);
        }

        private void OnSettingsButtonClicked()
        {
            this.View.Toggle();
        }

        private void HideViewIfShown()
        {
            this.View.HideIfShown();
        }

        public override void OnRemove()
        {
            SettingsButtonClickedSignal.RemoveListener(OnSettingsButtonClicked);
            CloseSettingsSignal.RemoveListener(HideViewIfShown);
        }
    }
}
