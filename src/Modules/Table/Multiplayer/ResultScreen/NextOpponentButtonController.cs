/*
 * Handles the next-opponent button. When the player's Galsaro balance covers the table cost, it
 * sends the state machine to game mode selection and then straight into matchmaking. Otherwise it
 * dispatches the not-enough-currency signal with the owned and required amounts for the
 * quick-offer flow.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.QuickOffer;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public class NextOpponentButtonController : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public NotHaveEnoughtGCSignal NotHaveEnoughtGCSignal { get; set; }

        public void OnClick()
        {
            if (PlayerHasEnoughGalsaro())
            {
                ProceedToNextMatch();
            }
            else
            {
                ProceedToQuickGalsaroOffer();
            }
        }

        private bool PlayerHasEnoughGalsaro()
        {
            NotifiableValue<long> ownedGalsaro = PlayerGamestateModel.PlayerInventoryModel.Galsaro;
            var matchCostInGalsaro = TableConnectionModel.TableConfig.Cost;

            // A balance equal to the cost counts as enough, so 500 owned against a cost of 500
            // proceeds to the next match.
            return ownedGalsaro >= matchCostInGalsaro;
        }

        private void ProceedToNextMatch()
        {
            // Both transitions run in this order within one click, so matching is entered from
            // game mode selection.
            AppStateModel.FSM.ChangeState(AppTransitions.SELECT_GAME_MODE);
            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
        }

        private void ProceedToQuickGalsaroOffer()
        {
            var notEnoughResourcesVO = new NotEnoughResourcesVO();
            // The long balance is cast to int to fill the offer payload.
            notEnoughResourcesVO.ownedValue = (int) PlayerGamestateModel.PlayerInventoryModel.Galsaro.Value;
            notEnoughResourcesVO.requiredValue = TableConnectionModel.TableConfig.Cost;
            notEnoughResourcesVO.currency = CurrencyType.GALSARO;

            NotHaveEnoughtGCSignal.Dispatch(notEnoughResourcesVO);
        }
    }
}
