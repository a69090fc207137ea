/*
 * Holds the current game, stake and real game type, and owns the finite-state machine for app
 * navigation. The constructor starts the machine in LOGIN and registers, state by state, which
 * transition leads to which state. Each state change is logged and forwarded through the injected
 * ChangeStateSignal, so the signal must be injected before the first transition fires. Three
 * properties classify the current state for callers: past login, in the lobby, and in a lobby
 * screen where pending achievements are checked.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Common.Helpers;
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class AppStateModel
    {
        /// <summary>
        /// The empty delegate lets Invoke run without a null check; the event fires on every set of
        /// CurrentGame, even when the value is unchanged, and passes null when the game is cleared.
        /// </summary>
        public event Action<GameTypes?> CurrentGameSet = delegate { };

        [Inject]
        public ChangeStateSignal ChangeStateSignal { get; set; }

        private GameTypes? currentGame;
        public GameTypes? CurrentGame
        {
            get { return currentGame; }
            set
            {
                currentGame = value;
                CurrentGameSet.Invoke(value);
            }
        }

        public RealGameTypes RealGameType;
        public int CurrentStake { get; set; }

        /// <summary>
        /// Created once in the constructor; the FSM property has no setter, so callers cannot
        /// replace it.
        /// </summary>
        private FSM<AppStates, AppTransitions> fsm;
        public FSM<AppStates, AppTransitions> FSM
        {
            get
            {
                return fsm;
            }
        }

        public bool IsInPostLoginState
        {
            get
            {
                // Only the listed start-up states and LOGIN return false; every other state,
                // including TUTORIAL and PLAYING_GAME, counts as post-login.
                switch (fsm.CurrentState)
                {
                    case AppStates.INITIALIZING:
                    case AppStates.INITIALIZING_ASSETS_LOADER:
                    case AppStates.LOADING_PREREQUISITES:
                    case AppStates.PARALLEL_LOADING:
                    case AppStates.EXTERNAL_INIT_MODE:
                    case AppStates.LOGIN:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool IsInLobby
        {
            get
            {
                // MATCHING_CUP_PLAYERS counts as lobby here, while MATCHING_PLAYERS,
                // MATCHING_FRIENDS and TUTORIAL do not.
                switch (fsm.CurrentState)
                {
                    case AppStates.GAME_SELECT:
                    case AppStates.GAME_MODE_SELECT:
                    case AppStates.TABLE_SELECT:
                    case AppStates.CUP_TABLE_SELECT:
                    case AppStates.MATCHING_CUP_PLAYERS:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool ShouldCheckForAchievementsPending
        {
            get
            {
                // Same set as IsInLobby minus MATCHING_CUP_PLAYERS, so this is false during cup
                // matching even though IsInLobby is true.
                switch (fsm.CurrentState)
                {
                    case AppStates.GAME_SELECT:
                    case AppStates.GAME_MODE_SELECT:
                    case AppStates.TABLE_SELECT:
                    case AppStates.CUP_TABLE_SELECT:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public AppStateModel()
        {
            // The machine begins in LOGIN; no transition in this table leads into the start-up
            // states that IsInPostLoginState also lists.
            fsm = new FSM<AppStates, AppTransitions>(AppStates.LOGIN);
            // Subscribed before any transition is added, so every later state change reaches
            // OnStateChanged.
            fsm.StateChanged += OnStateChanged;

            // LOGOUT from LOGIN is listed too and leads back to LOGIN itself.
            fsm.AddTransitions(AppStates.LOGIN, new[]
            {
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // From the game list the player can pick a game, start the tutorial, match with
            // friends or connect straight to a table.
            fsm.AddTransitions(AppStates.GAME_SELECT, new[]
            {
                fsm.CreateTransition(AppTransitions.SELECT_GAME, AppStates.GAME_MODE_SELECT),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_FRIENDS, AppStates.MATCHING_FRIENDS),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // Mode selection branches widest: GO_BACK returns to GAME_SELECT, and from here lead
            // training, regular and cup table selection, direct cup or friend matching, and a
            // direct table connection.
            fsm.AddTransitions(AppStates.GAME_MODE_SELECT, new[] {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.BEGIN_TRAINING, AppStates.TRAINING),
                fsm.CreateTransition(AppTransitions.SELECT_GAME_MODE, AppStates.TABLE_SELECT),
                fsm.CreateTransition(AppTransitions.SELECT_CUP_MODE, AppStates.CUP_TABLE_SELECT),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_CUP, AppStates.MATCHING_CUP_PLAYERS),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_FRIENDS, AppStates.MATCHING_FRIENDS),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE)
           });

            fsm.AddTransitions(AppStates.TABLE_SELECT, new[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_MODE_SELECT),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING, AppStates.MATCHING_PLAYERS),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_FRIENDS, AppStates.MATCHING_FRIENDS),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // The tutorial can go straight into MATCHING_PLAYERS, bypassing table selection.
            fsm.AddTransitions(AppStates.TUTORIAL, new[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING, AppStates.MATCHING_PLAYERS)
            });

            fsm.AddTransitions(AppStates.TRAINING, new[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_MODE_SELECT),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            fsm.AddTransitions(AppStates.CUP_TABLE_SELECT, new[]
            {
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_CUP, AppStates.MATCHING_CUP_PLAYERS),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_MODE_SELECT),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            fsm.AddTransitions(AppStates.MATCHING_CUP_PLAYERS, new[] {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_MODE_SELECT),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            fsm.AddTransitions(AppStates.MATCHING_PLAYERS, new[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_MODE_SELECT),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // CONNECTING_TO_TABLE is the only state with BEGIN_PLAY; from here the machine can
            // also return to either matching state or the lobby.
            fsm.AddTransitions(AppStates.CONNECTING_TO_TABLE, new[]
            {
                fsm.CreateTransition(AppTransitions.BEGIN_PLAY, AppStates.PLAYING_GAME),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING, AppStates.MATCHING_PLAYERS),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_CUP, AppStates.MATCHING_CUP_PLAYERS),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // Both GO_BACK and GO_TO_LOBBY lead to GAME_SELECT from a running game; END_PLAY is
            // the only way into GAME_RESULTS.
            fsm.AddTransitions(AppStates.PLAYING_GAME, new[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN),
                fsm.CreateTransition(AppTransitions.END_PLAY, AppStates.GAME_RESULTS)
            });

            // PLAY_AGAIN goes straight back to PLAYING_GAME without passing through
            // CONNECTING_TO_TABLE, and BACK_TO_CUP returns to cup matching.
            fsm.AddTransitions(AppStates.GAME_RESULTS, new[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.GAME_MODE_SELECT),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.PLAY_AGAIN, AppStates.PLAYING_GAME),
                fsm.CreateTransition(AppTransitions.BACK_TO_CUP, AppStates.MATCHING_CUP_PLAYERS),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN),
                fsm.CreateTransition(AppTransitions.SELECT_GAME_MODE, AppStates.TABLE_SELECT)
            });

            // MATCHING_FRIENDS has no LOGOUT or GO_BACK entry; only GO_TO_LOBBY and
            // CONNECT_TO_TABLE leave it.
            fsm.AddTransitions(AppStates.MATCHING_FRIENDS, new[]
            {
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.GAME_SELECT),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE)
            });
        }

        ~AppStateModel()
        {
            // Detaches the handler from the machine when the garbage collector finalizes this
            // object.
            fsm.StateChanged -= OnStateChanged;
        }

        private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            // Logs the previous state, the new state and the transition that caused the change,
            // then forwards the same args through the signal.
            Debug.LogFormat("AppState Changed {0} ---> {1} : {2}", e.PreviousState, e.CurrentState, e.Transition);
            ChangeStateSignal.Dispatch(e);
        }

    }
}
