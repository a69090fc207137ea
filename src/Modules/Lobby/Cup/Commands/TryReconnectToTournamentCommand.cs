/*
 * Offers the player a return to an interrupted tournament and, on acceptance, rebuilds the cup
 * state from the injected reconnect data. Execute only shows the reconnect window.
 * StartReconnecting runs as its callback: it sets the current game and stake, drives the state
 * machine into cup matching and spawns a cup connector bound to the saved location.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
    using UnityEngine;
    using strange.extensions.command.impl;
    using Assets.Scripts.Billiards.Modules.Cup;
    using Assets.Scripts.Billiards.App.Signals;
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Common.Helpers;
    using Assets.Scripts.Billiards.App.Popups;
    using Assets.Scripts.Billiards.App.Popups.Signals;
    using UnityEngine.Events;
    using Gamedesire.SGS;
    using Gamedesire.SGS.Requests;
    using Gamedesire.SGS.Applogic;
    using Assets.Scripts.Billiards.App.WindowManager;

    public class TryReconnectToTournamentCommand : Command
    {
        [Inject] public ReconnectToTournamentVO ReconnectToTournamentVO { get; set; }
        [Inject] public strange.extensions.injector.api.IInjector Injector { get; set; }

        [Inject] public AppStateModel AppStateModel { get; set; }

        [Inject] public ShowReconnectWindowSignal ShowReconnectWindowSignal { get; set; }

        [Inject] public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        public override void Execute()
        {
            ShowReconnectWindowSignal.Dispatch("IDS_TRY_RETURN_TO_TOURNAMENT", StartReconnecting);
        }

        private void StartReconnecting()
        {
            CloseTopWindowSignal.Dispatch();

            AppStateModel.CurrentGame = ReconnectToTournamentVO.gameType;
            AppStateModel.CurrentStake = ReconnectToTournamentVO.tableId;
            // The two transitions run in this order, selecting the game first and then proceeding
            // to cup matching.
            AppStateModel.FSM.ChangeState(AppTransitions.SELECT_GAME);
            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING_CUP);

            var cupConnectorPrefab = (GameObject)Resources.Load("Prefabs/Lobby/Cup/CupConnector");
            var instance = GameObjectHelper.InstantiateWithSubPrefabs(cupConnectorPrefab, Injector);

            // Setting LocationID right after instantiation works because Unity calls the
            // controller's Start later, and Start uses this value to connect.
            instance.GetComponent<CupConnectionController>().LocationID = ReconnectToTournamentVO.locationId;
        }
    }
}
