/*
 * Takes the A/B test list as a JSON string, parses it into the A/B test model, then sends the same
 * string as an analytics event.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Model;
using Assets.Scripts.Billiards.App.Analytics.Service;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    // Keeps the player's A/B test groups that the login answer lists and sends them
    public class ParseABTestCommand : Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public ABTestModel ABTestModel { get; set; }

        [Inject]
        public string Tests { get; set; }

        public override void Execute()
        {
            // Parsing comes first, so the model holds the groups before the event goes out. The
            // event gets the raw string, not the parsed JSON.
            ABTestModel.Parse(new JSON(Tests));
            AnalyticsService.SendEvent(AnalyticsEvents.PrepareABTestGroups(Tests));
        }
    }
}
