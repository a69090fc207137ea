/*
 * Player gamestate that creates all of its sub-models in the constructor and, once injection has
 * run, injects its inventory model so that model's signal properties are filled.
 */
using Assets.Scripts.Billiards.App.Models.Lobby;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerGamestate : PlayerInfo
    {
        [Inject]public IInjector Injector { get; set; }

        public PlayerGamestate ()
        {
            PlayerGameplayModel = new PlayerGameplayModel();
            PlayerInventoryModel = new PlayerInventoryModel();
            PlayerSocialModel = new PlayerSocialModel();
            GamesStatisticsModel = new System.Collections.Generic.Dictionary<GameTypes, GameStatisticsModel>();
            ExtrasModel = new ExtrasModel();
        }

        [PostConstruct]
        public void Init()
        {
            // Runs after Injector is set; only the inventory model is injected here, while the
            // gameplay model is injected by PlayerGamestateModel.
            this.Injector.Inject(this.PlayerInventoryModel, false);
        }
    }
}
