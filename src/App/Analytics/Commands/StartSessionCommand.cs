using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    // Sends the player-entered event once the session is connected to the game server
    public class StartSessionCommand : Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public override void Execute()
        {
            AnalyticsService.SendEvent(AnalyticsEvents.PreparePlayerEnteredEvent(PlayerGamestateModel));
        }
    }
}
