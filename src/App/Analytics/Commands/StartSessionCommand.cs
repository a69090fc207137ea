/*
 * Waits for the first game-state result after the command runs, then sends the player-entered
 * event built from the player's game-state model.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    // Sends the player-entered event once the session is connected to the game server and its game state has loaded
    public class StartSessionCommand : Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public GameStateResultSignal GameStateResultSignal { get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive past Execute until the signal fires, and Release in
            // the handler ends it. AddOnce drops the listener after one call, so a later
            // game-state result sends nothing more.
            Retain();
            GameStateResultSignal.AddOnce(OnGameStateLoaded);
        }

        private void OnGameStateLoaded(string state)
        {
            AnalyticsService.SendEvent(AnalyticsEvents.PreparePlayerEnteredEvent(PlayerGamestateModel));
            Release();
        }
    }
}
