/*
 * Makes a spawned lobby card pick a game type. It tells the card's content controller the
 * configured type and sets the card's click to record that game in the app state and move the
 * app's state machine to game selection.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.GameChooseLobby;
using Assets.Scripts.Billiards.App.Helpers;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card.Initializers
{
    public class ChooseGameInitializer : StrangeBehaviour, IInitializer
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [SerializeField]
        private int initializeOrder;
        public int InitializeOrder
        {
            get { return initializeOrder; }
            set { initializeOrder = value; }
        }

        [SerializeField]
        private GameTypes GameType;

        private CardButtonController buttonController;
        private GameTypeContentController contentController;

        public void Initialize(GameObject spawnedObject)
        {
            buttonController = spawnedObject.GetComponentInChildren<CardButtonController>();
            contentController = spawnedObject.GetComponentInChildren<GameTypeContentController>();

            // The lambda reads AppStateModel only when clicked, so injection needs to have
            // happened by then, not by Initialize.
            buttonController.SetOnClickAction(() => ChooseGameFromLobby(buttonController, AppStateModel, GameType));
            contentController.SetGameType(GameType);
        }

        private static void ChooseGameFromLobby(CardButtonController buttonController, AppStateModel AppStateModel, GameTypes GameType)
        {
            // Disables the card button before the state change.
            buttonController.SetButtonInteractable(false);

            // Both game fields are written before ChangeState so the next state reads the chosen
            // game.
            AppStateModel.CurrentGame = GameType;
            AppStateModel.RealGameType = GameTypesHelper.ConvertToRealGameType(GameType);

            AppStateModel.FSM.ChangeState(AppTransitions.SELECT_GAME);
        }
    }
}
