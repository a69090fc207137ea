/*
 * Applies a trick purchase message to the player's inventory. Execute passes the injected JSON
 * text to ParseMessage, which reads tricks, coins and gift points from player_info and writes each
 * as the new balance.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.command.impl;
using System;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    public class TricksPurchasedCommand : Command
    {
        #region Injections

        [Inject]
        public string JsonData { get; set; }

        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }

		[Inject]
		public AppsFlyerService AppsFlyerService {get;set;}
        #endregion

        #region Command

        public override void Execute()
        {
            ParseMessage(JsonData);
        }
        #endregion

        #region JSON Parse

        private void ParseMessage(string jsonData)
        {
            JSON json = new JSON(jsonData);

            var playerInfo = json["player_info"];
            var playerInventoryModel = GamestateModel.PlayerInventoryModel;

            // Tricks are assigned, not added, because player_info carries the full count.
            // Convert.ToInt64 rounds the JSON number to the nearest whole value, with halves going
            // to the even neighbour, so 4.5 becomes 4.
            var powerUpsCount = Convert.ToInt64(playerInfo["tricks"].n);
            playerInventoryModel.PowerUps.Value = powerUpsCount;

            var coinsCount = Convert.ToInt64(playerInfo["coins"].n);
            // Coins go into Galsaro and gift points into Gold, the same mapping the scratch-card
            // command uses.
            playerInventoryModel.Galsaro.Value = coinsCount;

            var giftPointsCount = Convert.ToInt64(playerInfo["gift_points"].n);
            playerInventoryModel.Gold.Value = giftPointsCount;
        }
        #endregion
    }
}
