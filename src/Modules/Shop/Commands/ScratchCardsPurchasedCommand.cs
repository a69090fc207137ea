/*
 * Applies a scratch-card purchase message to the player's inventory. Execute hands the injected
 * JSON text to ParseMessage, which adds the reported new cards to the current count and replaces
 * the coin and gift-point balances with the totals in player_info.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    public class ScratchCardsPurchasedCommand : Command
    {
        #region Injections

        [Inject]
        public string JsonData { get; set; }

        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }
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

            //scratchcards
            var scratchCardsCount = System.Convert.ToInt64(json["scratch_cards_added"].n);
            // Cards are added rather than assigned because the message gives only the number
            // added, so 3 held plus scratch_cards_added 2 leaves 5.
            playerInventoryModel.ScratchCards.Value += scratchCardsCount;

            //coins
            var coinsCount = System.Convert.ToInt64(playerInfo["coins"].n);
            // Coins and gift points are full totals and overwrite the local values, with coins
            // stored in Galsaro and gift points in Gold.
            playerInventoryModel.Galsaro.Value = coinsCount;

            //gift points
            var giftPointsCount = System.Convert.ToInt64(playerInfo["gift_points"].n);
            playerInventoryModel.Gold.Value = giftPointsCount;
        }
        #endregion
    }
}
