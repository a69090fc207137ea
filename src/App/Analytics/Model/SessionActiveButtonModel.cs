/*
 * Remembers the id of the last tracked button click and reports every assignment as an ongoing
 * training-status analytics event. A non-empty id is cleared five seconds later, which is what
 * lets SessionActiveButton ignore further clicks during that window.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using DG.Tweening;
using Gamedesire.Common.Data;

namespace Assets.Scripts.Billiards.App.Analytics.Model
{
    public class SessionActiveButtonModel
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        private string clickedButton;

        public SessionActiveButtonModel()
        {
            clickedButton = string.Empty;
        }

        public string ClickedButton
        {
            get { return clickedButton; }
            set
            {
                clickedButton = value;

                if (clickedButton != string.Empty)
                {
                    // DOVirtual.DelayedCall runs resetValue after 5 seconds; resetValue writes the
                    // field directly, so the reset itself sends no event.
                    DOVirtual.DelayedCall(5f, resetValue);
                }

                JSON data = AnalyticsEvents.PrepareTrainingStatusEvent(TrainingStatuses.Ongoing, clickedButton);
                AnalyticsService.SendEvent(data);
            }
        }

        private void resetValue()
        {
            clickedButton = string.Empty;
        }
    }
}
