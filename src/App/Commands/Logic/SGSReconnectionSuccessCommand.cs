/*
 * Reacts to a connector that has reconnected by closing the reconnecting modal. For the gamestate
 * service it also reloads the gamestate and moves the app out of states that the lost connection
 * left invalid. The handlers run in a fixed order, and each reads the state machine's current
 * state again, so a transition made by one is seen by the next. Table and cup reconnections only
 * try to close the notice.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Scratch;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.Logic
{
    public class SGSReconnectionSuccessCommand : SGSAbstractCommand
    {
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }
        [Inject]
        public IPlayerService PlayerService { get; set; }
        [Inject]
        public ScratchModel ScratchModel { get; set; }
        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }
        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }

        protected override void OnGamestateConnectorAction()
        {
            // The table checks below read the table status recorded by earlier connector events,
            // not by this one.
            PlayerService.LoadGamestate();
            TryToCloseNotification();
            HandleMatchingCase();
            HandleTableConnectingCase();
            HandleOnTableWithoutConnectionCase();
            ResetModels();
        }

        protected override void OnTableConnectorAction()
        {
            TryToCloseNotification();
        }

        /// <summary>
        /// Handles a reconnection success on CupService.
        /// </summary>
        protected override void OnCupConnectorAction()
        {
            TryToCloseNotification();
        }

        private void TryToCloseNotification()
        {
            // The window closes only when no connector is still reconnecting and the notice is up;
            // otherwise it stays open until a later success event.
            if (!LogicConnectionStatusModel.IsReconnecting
                && LogicConnectionStatusModel.ReconnectionNotificationActive)
            {
                LogicConnectionStatusModel.ReconnectionNotificationActive = false;
                // The modal is found by its content: a window holding a VocabularyTextSetter with
                // the IDS_RECONNECTING key, which is the key the reconnection-begin command uses.
                var reconnecting = WindowManagerModel.Find(w =>
                    w.Content.GetComponentsInChildren<VocabularyTextSetter>().Any(t => t.IDS == "IDS_RECONNECTING"));
                // If the modal is the top window, the normal close signal is used. If another
                // window has opened over it, it is removed from the window model and from
                // CloseTopWindowCommand directly, so the window above stays open.
                if (reconnecting == WindowManagerModel.Top)
                {
                    CloseTopWindowSignal.Dispatch();
                }
                else if (reconnecting != null)
                {
                    WindowManagerModel.Remove(reconnecting);
                    CloseTopWindowCommand.Remove(reconnecting);
                }
            }
        }

        private void HandleMatchingCase()
        {
            // Regular matching is abandoned by going back.
            if (AppStateModel.FSM.CurrentState == AppStates.MATCHING_PLAYERS)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
            }
        }

        /// <summary>
        /// Handle reconnection over the table.
        /// </summary>
        private void HandleTableConnectingCase()
        {
            // The app is still connecting to a table while the table service is disconnected, so
            // it returns to matching for the same match type. For example, a Cup match goes back
            // to cup matching, and any type other than Cup or Regular goes to the lobby.
            if (AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE &&
                LogicConnectionStatusModel.TableServiceConnectionStatus == Gamedesire.SGS.Applogic.SimpleConnectionStatuses.DISCONNECTED)
            {
                var matchType = TableConnectionModel.MatchType;

                switch (matchType)
                {
                    case Analytics.Helper.MatchTypes.Cup:
                        AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING_CUP);
                        break;
                    case Analytics.Helper.MatchTypes.Regular:
                        AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
                        break;
                    default:
                        AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
                        break;
                }
            }
        }

        private void HandleOnTableWithoutConnectionCase()
        {
            if (LogicConnectionStatusModel.TableServiceConnectionStatus == Gamedesire.SGS.Applogic.SimpleConnectionStatuses.DISCONNECTED)
            {
                // With the table service disconnected, both a game in progress and its results
                // screen are left for the lobby.
                if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME ||
                    AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS)
                {
                    AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
                }
            }
        }

        private void HandleOnCupWithoutConnectionCase()
        {
            if (LogicConnectionStatusModel.TournamentServiceConnectionStatus == Gamedesire.SGS.Applogic.SimpleConnectionStatuses.DISCONNECTED &&
                AppStateModel.FSM.CurrentState == AppStates.MATCHING_CUP_PLAYERS)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
            }
        }

        private void ResetModels()
        {
            // The scratch model is cleared after any state changes made above.
            ScratchModel.Reset();
        }
    }
}
