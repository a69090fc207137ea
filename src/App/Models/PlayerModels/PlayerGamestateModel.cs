/*
 * Wraps a single PlayerGamestate created in the constructor and exposes its sub-models through
 * read-only properties, so every read goes through that one instance. After its own injection it
 * injects the gamestate and the gameplay model. Cleanup resets only a few player fields.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models.Lobby;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerGamestateModel : IModelCleaner
    {
        public bool reconnected = false;
        private PlayerGamestate playerGamestate;

        [Inject]public IInjector Injector { get; set; }

        public PlayerGamestateModel ()
        {
            playerGamestate = new PlayerGamestate();
        }

        [PostConstruct]
        public void Init()
        {
            this.Injector.Inject(playerGamestate, false);
            // PlayerGamestate creates the gameplay model but does not inject it, so the model
            // receives its ServerTimeModel and BonusConfigModel here, before
            // CoinBonusTimeRemaining can be read.
            this.Injector.Inject(this.PlayerGameplayModel, false);
        }

        #region IModelCleaner

        public void CleanUpModel()
        {
            // Resets only winnings, avatar URL and the reconnected flag; inventory, statistics and
            // the other data stay as they are.
            this.PlayerSocialModel.Winnings = 0;
            this.PlayerSocialModel.AvatarURL = null;
            this.reconnected = false;
        }

        #endregion

        public PlayerGamestate PlayerGamestate { get { return playerGamestate; } }
        public PlayerSocialModel PlayerSocialModel { get { return playerGamestate.PlayerSocialModel; } }
        public PlayerInventoryModel PlayerInventoryModel { get { return playerGamestate.PlayerInventoryModel; } }
        public PlayerGameplayModel PlayerGameplayModel { get { return playerGamestate.PlayerGameplayModel; } }
        public Dictionary<GameTypes, GameStatisticsModel> GameStatisticsModel { get { return playerGamestate.GamesStatisticsModel; } }
        public ExtrasModel ExtrasModel { get { return playerGamestate.ExtrasModel; } }
    }
}
