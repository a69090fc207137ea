/*
 * Builds one game-status analytics event from the match results, the table's cost, the match and
 * game types, the player's inventory and the current game, then hands it to the analytics service.
 * All inputs come from injected models, so the event reports whatever those models hold when the
 * command runs; the command keeps no state of its own.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    // Sends the status of the match: started at the table's start, ended with its results
    public class GameStatusCommand : Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public GameResultsModel GameResultsModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public override void Execute()
        {
            PlayerInventoryModel inventory = PlayerGamestateModel.PlayerInventoryModel;

            // Galsaro's value is cast to int before it goes into the event, so a wider or
            // fractional value is narrowed by that cast.
            JSON gameStatus = AnalyticsEvents.PrepareGameStatusEvent(GameResultsModel, TableConnectionModel.TableConfig.Cost,
                (int)inventory.Galsaro.Value, TableConnectionModel.MatchType, inventory.ActiveCue,
                AppStateModel.CurrentGame.Value, TableConnectionModel.GameType);

            AnalyticsService.SendEvent(gameStatus);
        }
    }
}
