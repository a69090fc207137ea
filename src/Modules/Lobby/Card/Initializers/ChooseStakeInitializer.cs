/*
 * Makes a lobby card's button choose a stake: Initialize hooks ChooseStake into the spawned card's
 * CardButtonController. On a click, the stake's cost for the current game is looked up in the cup
 * configs while in CUP_TABLE_SELECT and in the table configs otherwise. If the player's Galsaro is
 * below that cost, NotHaveEnoughtGCSignal reports the owned and required amounts. Otherwise the
 * stake is stored and the state machine takes the matching transition for that state.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.QuickOffer;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card.Initializers
{
    public class ChooseStakeInitializer : StrangeBehaviour, IInitializer
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public NotHaveEnoughtGCSignal NotHaveEnoughtGCSignal { get; set; }

        [SerializeField]
        private int initializeOrder;
        /// <summary>
        /// Exposed for IInitializer; its value comes from the serialized field set in the
        /// inspector.
        /// </summary>
        public int InitializeOrder
        {
            get { return initializeOrder; }
            set { initializeOrder = value; }
        }

        [SerializeField]
        private int stake;

        public void Initialize(GameObject spawnedObject)
        {
            spawnedObject.GetComponentInChildren<CardButtonController>().SetOnClickAction(ChooseStake);
        }

        private void ChooseStake()
        {
            var configs = AppStateModel.FSM.CurrentState == AppStates.CUP_TABLE_SELECT ? ConfigModel.CupConfigs : ConfigModel.TableConfigs;
            var cost = configs[AppStateModel.CurrentGame.Value].TableConfigs[stake].Cost;
            NotifiableValue<long> ownedGalsaro = PlayerGamestateModel.PlayerInventoryModel.Galsaro;

            // A balance equal to the cost is enough; only a strictly smaller balance is refused.
            if (ownedGalsaro < cost)
            {
                NotHaveEnoughtGCSignal.Dispatch(new NotEnoughResourcesVO { ownedValue = (int)ownedGalsaro.Value, requiredValue = cost, currency = CurrencyType.GALSARO });
                return;
            }

            // The stake is set before ChangeState, so it is already in place when the transition
            // runs.
            AppStateModel.CurrentStake = stake;
            AppStateModel.FSM.ChangeState(AppStateModel.FSM.CurrentState == AppStates.CUP_TABLE_SELECT
                ? AppTransitions.PROCEED_TO_MATCHING_CUP : AppTransitions.PROCEED_TO_MATCHING);
        }
    }
}
