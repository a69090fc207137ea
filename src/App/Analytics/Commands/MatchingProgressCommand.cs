/*
 * Wraps the injected matchmaking outcome into one analytics event and sends it at once. No other
 * model is read, so the event carries only that outcome plus what the event builder adds.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    // Sends the progress of matchmaking
    public class MatchingProgressCommand : Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public MatchingProgress MatchingProgress { get; set; }

        public override void Execute()
        {
            AnalyticsService.SendEvent(AnalyticsEvents.PrepareMatchingStatus(MatchingProgress));
        }
    }
}
