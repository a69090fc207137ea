/*
 * Sets up a spawned lobby card for one game mode, such as quick game, tournament or practice, of
 * the game already chosen in the app state. Initialize finds the card's button and game-mode
 * controllers, marks the level requirement as met, wires the click and sets interactivity, then
 * sets the title, players-online data and active look. A click records the real game type and
 * moves the app's state machine to that mode's next state, then sends an analytics event named
 * after the mode. Tournament cards are active only when IsCupAvailable holds; all others follow
 * the serialized isActive flag.
 */
using System;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Lobby.Card;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Analytics.Event;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card.Initializers
{
    public class GameModeInitializer : StrangeBehaviour, IInitializer
    {
        [SerializeField]
        private GameModeType GameModeType;

        [SerializeField]
        private int initializeOrder;
        public int InitializeOrder
        {
            get { return initializeOrder; }
            set { initializeOrder = value; }
        }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        private CardButtonController cardController;
        private GameModeController gameModeController;

        [SerializeField]
        private string gameModeIDS = String.Empty;

        /// <summary>
        /// Inspector switch for the card's availability; GetActiveState can still turn a tournament
        /// card off.
        /// </summary>
        [SerializeField]
        private bool isActive = true;

        public void Initialize(GameObject spawnedObject)
        {
            cardController = spawnedObject.GetComponentInChildren<CardButtonController>();
            gameModeController = spawnedObject.GetComponentInChildren<GameModeController>();

            cardController.levelRequirementMeet = true;
            SetupCardController();
            SetupGameModeController();
        }

        private void SetupCardController()
        {
            cardController.SetOnClickAction(() =>
            {
                ChooseGameMode(cardController, GameModeType, AppStateModel);
                SendAnalytics();
            });

            cardController.SetButtonInteractable(GetActiveState());
        }

        private void SetupGameModeController()
        {
            gameModeController.SetGameModeTitle(gameModeIDS);

            // Snooker Six and Expert use fixed real game types, while other modes derive theirs
            // from the current game. In these first two branches the tournament flag is always
            // false, since the mode has already matched another value.
            if (GameModeType == GameModeType.SNOOKERSIX)
            {
                gameModeController.SetPlayersOnlineUpdateData(RealGameTypes.SnookerSix,
                    GameModeType == GameModeType.TOURNAMENT);
            }
            else if (GameModeType == GameModeType.EXPERT)
            {
                gameModeController.SetPlayersOnlineUpdateData(RealGameTypes.SnookerExpert,
                    GameModeType == GameModeType.TOURNAMENT);
            }
            else
            {
                var realGameType = GameTypesHelper.ConvertToRealGameType(AppStateModel.CurrentGame.Value);
                gameModeController.SetPlayersOnlineUpdateData(realGameType,
                    GameModeType == GameModeType.TOURNAMENT);
            }

            gameModeController.SetActiveState(GetActiveState());
            // Runs after SetActiveState, so it overrides that call's counter setting: practice
            // cards never show the counter, even when active.
            gameModeController.SetActivePlayersOnline(GameModeType != GameModeType.PRACTISE && GetActiveState());
        }

        private void ChooseGameMode(CardButtonController cardController, GameModeType gameModeType, AppStateModel appStateModel)
        {
            // Every mode first takes its real game type from the current game, and Expert and
            // Snooker Six then overwrite it. A mode with no case keeps this value but triggers no
            // state change.
            appStateModel.RealGameType = GameTypesHelper.ConvertToRealGameType(appStateModel.CurrentGame.Value);

            switch (gameModeType)
            {
                case GameModeType.QUICK_GAME:
                    appStateModel.FSM.ChangeState(AppTransitions.SELECT_GAME_MODE);
                    break;
                case GameModeType.TOURNAMENT:
                    appStateModel.FSM.ChangeState(AppTransitions.SELECT_CUP_MODE);
                    break;
                case GameModeType.PRACTISE:
                    appStateModel.FSM.ChangeState(AppTransitions.BEGIN_TRAINING);
                    break;
                case GameModeType.TUTORIAL:
                    appStateModel.FSM.ChangeState(AppTransitions.START_TUTORIAL);
                    break;
                case GameModeType.EXPERT:
                    appStateModel.RealGameType = RealGameTypes.SnookerExpert;
                    appStateModel.FSM.ChangeState(AppTransitions.SELECT_GAME_MODE);
                    break;
                case GameModeType.SNOOKERSIX:
                    appStateModel.RealGameType = RealGameTypes.SnookerSix;
                    appStateModel.FSM.ChangeState(AppTransitions.SELECT_GAME_MODE);
                    break;
            }
        }

        private bool GetActiveState()
        {
            if (GameModeType == GameModeType.TOURNAMENT && !IsCupAvailable())
            {
                return false;
            }

            return isActive;
        }

        private bool IsCupAvailable()
        {
            // True when the current game's underlying enum value is 0 or when it is Snooker.
            return (int)AppStateModel.CurrentGame.Value == 0
                   ||
                   AppStateModel.CurrentGame.Value == GameTypes.Snooker;
        }

        private void SendAnalytics()
        {           
            // The event carries the mode's enum name as text, for example TOURNAMENT.
            var analyticsEvent = AnalyticsEvents.PrepareMainLobbySelection(GameModeType.ToString());

            AnalyticsService.SendEvent(analyticsEvent);
        }
    }
}
