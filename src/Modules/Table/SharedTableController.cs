/*
 * Watches the app state machine and builds a fresh lobby scene from a prefab when the app enters a
 * lobby-type state (mode, game, table or cup table selection, player matching, or login). It
 * ignores that change when it comes from login or from connecting to a table. The handler is
 * attached in Start and detached in OnDestroy. It also detaches itself just before building the
 * scene, so each controller creates at most one lobby scene.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.SceneAnimationManager;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.ViewModel;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Notifications;
using UnityEngine.Events;
using Assets.Scripts.Billiards.Modules.Table.SpinAim;
using Gamedesire.SGS;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Gamedesire;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.GenericRequest;
using Assets.Scripts.Billiards.Hardware.AdsProviders;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class SharedTableController : StrangeBehaviour
    {
        #region Bindings

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        #endregion Bindings

        #region DI Init

        protected override void Start()
        {
            base.Start();
            // Attaching here, not in a constructor, means AppStateModel must already be set when
            // Start runs.
            AppStateModel.FSM.StateChanged += onStateChanged;
        }

        protected override void OnDestroy()
        {
            // Detaches the handler, if still attached, so a destroyed controller gets no more
            // state changes.
            AppStateModel.FSM.StateChanged -= onStateChanged;

            base.OnDestroy();
        }

        #endregion

        private void onStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            if (e.CurrentState == AppStates.GAME_MODE_SELECT ||
                e.CurrentState == AppStates.GAME_SELECT ||
                e.CurrentState == AppStates.TABLE_SELECT ||
                e.CurrentState == AppStates.CUP_TABLE_SELECT ||
                e.CurrentState == AppStates.MATCHING_PLAYERS ||
                e.CurrentState == AppStates.MATCHING_CUP_PLAYERS ||
                e.CurrentState == AppStates.LOGIN)
            {
                // For example, LOGIN to GAME_MODE_SELECT builds nothing, while a change into
                // GAME_SELECT from any other state builds the lobby.
                if (e.PreviousState != AppStates.LOGIN &&
                   e.PreviousState != AppStates.CONNECTING_TO_TABLE)
                {
                    // Detaching first stops later qualifying changes from building a second lobby
                    // scene.
                    AppStateModel.FSM.StateChanged -= onStateChanged;
                    CreateNewLobbyScene();
                }
            }
        }

        private void CreateNewLobbyScene()
        {
            GameObject lobbyScene = Instantiate(Resources.Load<GameObject>("Prefabs/Lobby/LobbyScene"));
            // Places the new lobby at the origin of its parent space.
            lobbyScene.transform.localPosition = new Vector3(0, 0, 0);
            GameObjectHelper.BindInstances(lobbyScene);

            AnimationBetweenScene animationBetweenScene = lobbyScene.GetComponentInChildren<AnimationBetweenScene>();
            // Turns off the cameras found under the new scene's AnimationBetweenScene component.
            animationBetweenScene.DisableCameras();
        }
    }
}
