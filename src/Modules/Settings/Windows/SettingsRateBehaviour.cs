/*
 * Makes the Button on the same object dispatch the signal that opens the rate-app window.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    class SettingsRateBehaviour : StrangeBehaviour
    {
        [Inject]
        public OpenRateAppWindowSignal OpenRateAppWindowSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            Button rateButton = GetComponent<Button>();
            // A missing Button means no listener; OnDestroy fetches the Button again and removes
            // the listener only if it is there, before the base cleanup runs.
            if(rateButton != null)
            {
                rateButton.onClick.AddListener(OpenWindow);
            }
        }

        protected override void OnDestroy()
        {
            Button rateButton = GetComponent<Button>();
            if(rateButton != null)
            {
                rateButton.onClick.RemoveListener(OpenWindow);
            }
            base.OnDestroy();
        }

        private void OpenWindow()
        {
            OpenRateAppWindowSignal.Dispatch();
        }
    }
}
