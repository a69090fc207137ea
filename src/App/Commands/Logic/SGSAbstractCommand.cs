/*
 * Base for commands that react to connection status events from the SGS service connectors.
 * Execute checks which connector raised the event and copies the event's simple status into that
 * service's field on LogicConnectionStatusModel. It then runs the matching subclass hook and logs
 * the app state with all three statuses. Because the status is written before the hook runs, a
 * hook sees the new status and may overwrite it.
 */
using System;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Gamedesire.SGS.Events;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.Logic
{
    public abstract class SGSAbstractCommand : Command
    {
        [Inject]
        public SgsService SgsConnector { get; set; }
        [Inject]
        public ConnectionStatusArgs ConnectionStatusArgs { get; set; }
        [Inject]
        public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        public override void Execute()
        {
            switch (SgsConnector.Identity)
            {
                case SgsService.SgsIdentities.GamestateService:
                    LogicConnectionStatusModel.PlayerServiceConnectionStatus = ConnectionStatusArgs.SimpleStatus;
                    OnGamestateConnectorAction();
                    break;
                case SgsService.SgsIdentities.TableService:
                    LogicConnectionStatusModel.TableServiceConnectionStatus = ConnectionStatusArgs.SimpleStatus;
                    OnTableConnectorAction();
                    break;
                case SgsService.SgsIdentities.CupService:
                    LogicConnectionStatusModel.TournamentServiceConnectionStatus = ConnectionStatusArgs.SimpleStatus;
                    OnCupConnectorAction();
                    break;
                default:
                    // An identity other than the three known ones throws before any hook runs or
                    // any status is logged.
                    throw new Exception(string.Format("Unexpected identity: {0}", SgsConnector.Identity));
            }

            // The log is written after the hook, so it shows any status the hook changed.
            PrintStatus();
        }

        private void PrintStatus()
        {
            Debug.LogFormat("SGSAbstractCommand: {0}\nPlayerService: {1}\n TableService: {2}\n TournamentService: {3}",
                AppStateModel.FSM.CurrentState,
                LogicConnectionStatusModel.PlayerServiceConnectionStatus,
                LogicConnectionStatusModel.TableServiceConnectionStatus,
                LogicConnectionStatusModel.TournamentServiceConnectionStatus
            );
        }

        /// <summary>
        /// Subclasses implement all three hooks; an empty body means that connector's event only
        /// updates the status field.
        /// </summary>
        protected abstract void OnGamestateConnectorAction();
        protected abstract void OnTableConnectorAction();
        protected abstract void OnCupConnectorAction();
    }
}
