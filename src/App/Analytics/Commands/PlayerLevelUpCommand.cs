/*
 * Reports a level-up by reading the avatar model's level and XP and the current game's statistics,
 * then sending one event built from them.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    // Sends the level-up event after a match's XP raised the player's level
    public class PlayerLevelUpCommand : Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        /// <summary>
        /// This is a keyed injection: it resolves the binding named PlayerAvatarModel, not an
        /// unnamed PlayerInformationModel binding.
        /// </summary>
        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }

        public override void Execute()
        {
            GameTypes game = AppStateModel.CurrentGame.Value;
            // The statistics model must already hold an entry for the current game, because it is
            // indexed by that game.
            GameStatisticsModel statistics = PlayerGamestateModel.GameStatisticsModel[game];

            // TotalCoinsWon is cast to int for the event; every other value is passed as it
            // stands.
            JSON levelUp = AnalyticsEvents.PrepareLevelUpEvent(PlayerAvatarModel.Level.Value, PlayerAvatarModel.Xp.Value,
                statistics.GamesPlayed, (int)PlayerGamestateModel.PlayerGameplayModel.TotalCoinsWon, statistics.GamesWon, game);

            AnalyticsService.SendEvent(levelUp);
        }
    }
}
