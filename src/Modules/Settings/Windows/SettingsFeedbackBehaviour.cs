/*
 * Makes the Button on the same object dispatch the signal that opens the feedback window.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsFeedbackBehaviour : StrangeBehaviour
    {
        [Inject]
        public OpenFeedbackWindowSignal OpenFeedbackWindowSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            Button feedbackButton = GetComponent<Button>();
            // Without a Button nothing is subscribed; OnDestroy looks the Button up again and
            // skips the removal the same way, so subscribe and unsubscribe stay matched.
            if(feedbackButton != null)
            {
                feedbackButton.onClick.AddListener(OpenWindow);
            }
        }

        protected override void OnDestroy()
        {
            Button feedbackButton = GetComponent<Button>();
            if(feedbackButton != null)
            {
                feedbackButton.onClick.RemoveListener(OpenWindow);
            }
            base.OnDestroy();
        }

        private void OpenWindow()
        {
            OpenFeedbackWindowSignal.Dispatch();
        }
    }
}
