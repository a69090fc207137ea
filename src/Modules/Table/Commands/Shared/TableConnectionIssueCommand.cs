/*
 * Handles a lost table connection. It marks an overlay as open, and when the player service
 * connection is in the ERROR state it sends the app to the lobby and then informs the player: a
 * failed-reconnect signal if a reconnect was in progress, the lost-connection window otherwise.
 * The reconnect flag is cleared on every run.
 */
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Models.ModalAnswerCommandsProcessors;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;
using Gamedesire.SGS.Applogic;
using strange.extensions.command.impl;
using strange.extensions.mediation.api;
using strange.extensions.pool.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    internal class TableConnectionIssueCommand : Command
    {
        public TableConnectionIssueCommand()
        {
        }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public ErrorTypes Issue { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        [Inject]
        public ShowLostConnectionWindowSignal ShowLostConnectionWindowSignal { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public FailReconnectingToTableSignal FailReconnectingToTableSignal { get; set; }

        [Inject]
        public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

        public override void Execute()
        {
            // Set before the status check, so it is raised even when the status is not ERROR and
            // nothing else happens.
            InputEnabledModel.OverlayWindowOpened.Value = true;
            if (this.LogicConnectionStatusModel.PlayerServiceConnectionStatus == SimpleConnectionStatuses.ERROR)
            {
                if (this.TableConnectionModel.Reconnect)
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
                    // The failed-reconnect signal waits half a second after the lobby transition,
                    // while the lost-connection window in the other branch is dispatched at once.
                    DOVirtual.DelayedCall(
                        0.5f,
                        () =>
                        {
                            this.FailReconnectingToTableSignal.Dispatch();
                        });
                }
                else
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
                    ShowLostConnectionWindowSignal.Dispatch();
                }
            }

            // Reset whether or not the error branch ran, so a later issue takes the non-reconnect
            // path unless Reconnect is set again.
            this.TableConnectionModel.Reconnect = false;
        }
    }
}
