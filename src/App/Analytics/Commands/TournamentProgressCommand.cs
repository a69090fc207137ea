/*
 * Sends a tournament-progress event whose stake is looked up in the cup configs for the current
 * game and stake.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    // Sends the progress of the player's cup, at the cost of its cup config
    public class TournamentProgressCommand : Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public TournamentProgress TournamentProgress { get; set; }

        public override void Execute()
        {
            GameTypes game = AppStateModel.CurrentGame.Value;
            // The stake is the Cost of the cup table whose id equals CurrentStake. For example,
            // CurrentStake 2 reads CupConfigs[game].TableConfigs[2].Cost. Both the game and that
            // id must be present in the parsed configs.
            int stake = ConfigModel.CupConfigs[game].TableConfigs[AppStateModel.CurrentStake].Cost;

            AnalyticsService.SendEvent(AnalyticsEvents.PrepareTournamentStatusEvent(TournamentProgress, stake, game));
        }
    }
}
