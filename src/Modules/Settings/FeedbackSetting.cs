/*
 * Feedback button. A click dispatches the open-feedback signal. The object hides itself while the
 * feedback window is open and reappears when it closes, through listeners added in Start and
 * removed in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class FeedbackSetting : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public OpenFeedbackWindowSignal OpenFeedbackWindowSignal { get; set; }

        [Inject]
        public FeedbackWindowOpenedSignal FeedbackWindowOpenedSignal { get; set; }

        [Inject]
        public FeedbackWindowClosedSignal FeedbackWindowClosedSignal { get; set; }

        protected override void Start()
        {
            FeedbackWindowOpenedSignal.AddListener(OnFeedbackWindowOpened);
            FeedbackWindowClosedSignal.AddListener(OnFeedbackWindowClosed);
        }

        public void OnClick()
        {
            OpenFeedbackWindowSignal.Dispatch();
        }

        protected override void OnDestroy()
        {
            FeedbackWindowOpenedSignal.RemoveListener(OnFeedbackWindowOpened);
            FeedbackWindowClosedSignal.RemoveListener(OnFeedbackWindowClosed);
            base.OnDestroy();
        }

        private void OnFeedbackWindowOpened()
        {
            // Deactivating the object leaves both listeners attached, so the closed signal can
            // still turn it back on.
            gameObject.SetActive(false);
        }

        private void OnFeedbackWindowClosed()
        {
            gameObject.SetActive(true);
        }
    }
}
