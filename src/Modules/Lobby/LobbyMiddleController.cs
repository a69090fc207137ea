/*
 * Shows the lobby's central panel as content matching the application state. On Start it builds
 * content for the current state, then rebuilds on each state change. When returning from game
 * results or training it first waits 0.45 s, unless the target is table selection.
 * setProperContent maps a state, and for some states the chosen game or real game type, to a
 * prefab. ReplaceContent plays close animations on the old panel, instantiates the new prefab with
 * injection under this transform and plays its open animations. States with no mapping leave the
 * current panel in place.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Lobby.Animations;
using Assets.Scripts.Billiards.Modules.Lobby.StateAnimation;
using UnityEngine;
using strange.extensions.injector.api;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class LobbyMiddleController : StrangeBehaviour
    {
        #region Properties

        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public SetBackButtonStateSignal SetBackButtonState  { get; set; }

        #endregion

        #region Fields

		[SerializeField]
        private GameObject fbLoginState;

		[SerializeField]
        private GameObject googlePlusLoginState;

        [SerializeField]
        private GameObject mainListPrefab;
        
        [SerializeField]
        private GameObject gameModesPrefab;
        
        [SerializeField]
        private GameObject chooseStakesPrefab;

        [SerializeField]
        private GameObject chooseStakesCupPrefab;

        [SerializeField]
        private GameObject snookerChooseStakesPrefab;

        [SerializeField]
        private GameObject snookerExpertChooseStakesPrefab;

        [SerializeField]
        private GameObject snookerSixChooseStakesPrefab;

        [SerializeField]
        private GameObject snookerGameModesPrefab;

        [SerializeField]
        private GameObject snookerCupStakesPrefab;
        
        [SerializeField]
        private GameObject matchmakingPrefab;

        [SerializeField]
        private InOutAnimation animateButtons;

        [SerializeField]
		private GameObject cupPrefab;

        /// <summary>
        /// Panel currently shown; null until the first ReplaceContent, which then instantiates
        /// without a close step.
        /// </summary>
        private GameObject currentList;

        [SerializeField]
        private GameObject snookerMainLobbyPrefab;

        #endregion

        #region PublicMethods
        
        protected override void Start()
        {
            base.Start();
            
            if (AppStateModel.FSM.CurrentState != AppStates.TABLE_SELECT && 
                (AppStateModel.FSM.PreviousState == AppStates.GAME_RESULTS||
                    AppStateModel.FSM.PreviousState == AppStates.TRAINING))
            {
                // The lambda reads the FSM states when it fires, not when it is scheduled.
                DOVirtual.DelayedCall(0.45f, () => setProperContent(AppStateModel.FSM.PreviousState, AppStateModel.FSM.CurrentState, true));
            }
            else
            {
                setProperContent(AppStateModel.FSM.PreviousState, AppStateModel.FSM.CurrentState, true);
            }
            // Subscribed after the initial content is requested, so only later changes go through
            // onStateChanged.
            AppStateModel.FSM.StateChanged += onStateChanged;
        }
        
        protected override void OnDestroy()
        {
            AppStateModel.FSM.StateChanged -= onStateChanged;
            base.OnDestroy();
        }
        
        private void onStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            setProperContent(e.PreviousState, e.CurrentState);
        }
        
        #endregion

        #region PrivateMethods
        
        private void setProperContent(AppStates previousState, AppStates currentState, bool initial = false)
        {
            if (currentState == AppStates.LOGIN)
            {
                // Reads FSM.PreviousState rather than the previousState argument; a non-initial
                // change from LOGIN to LOGIN keeps the existing panel.
                if (initial || AppStateModel.FSM.PreviousState != AppStates.LOGIN)
                    ReplaceContent(fbLoginState);
            }
            else if (currentState == AppStates.GAME_MODE_SELECT)
            {
                SetBackButtonInteractableState(true);

                // Snooker gets its own modes panel; every other game uses gameModesPrefab.
                if (AppStateModel.CurrentGame.Value == GameTypes.Snooker)
                    ReplaceContent(snookerGameModesPrefab);
                else
                    ReplaceContent(gameModesPrefab);
            }
            else if (currentState == AppStates.GAME_SELECT)
            {
                SetBackButtonInteractableState(true);

                ReplaceContent(mainListPrefab);
            }
            else if (currentState == AppStates.TABLE_SELECT)
            {
                // Each of the three snooker variants has its own stakes panel, chosen by
                // RealGameType; anything else falls back to chooseStakesPrefab.
                if (AppStateModel.RealGameType == RealGameTypes.SnookerSix)
                    ReplaceContent(snookerSixChooseStakesPrefab);
                else if (AppStateModel.RealGameType == RealGameTypes.SnookerExpert)
                    ReplaceContent(snookerExpertChooseStakesPrefab);
                else if (AppStateModel.RealGameType == RealGameTypes.Snooker)
                    ReplaceContent(snookerChooseStakesPrefab);
                else
                    ReplaceContent(chooseStakesPrefab);
            }
            else if (currentState == AppStates.CUP_TABLE_SELECT)
            {
                if (AppStateModel.CurrentGame == GameTypes.Snooker)
                    ReplaceContent(snookerCupStakesPrefab);
                else
                    ReplaceContent(chooseStakesCupPrefab);
            }
            else if (currentState == AppStates.MATCHING_PLAYERS)
            {
                // Player and friend matching share the matchmaking panel, so switching between
                // them rebuilds the same prefab.
                ReplaceContent(matchmakingPrefab);
            }
            else if (currentState == AppStates.MATCHING_FRIENDS)
            {
                ReplaceContent(matchmakingPrefab);
            }
            else if (currentState == AppStates.MATCHING_CUP_PLAYERS)
            {
                ReplaceContent(cupPrefab);
            }
        }

        private void removeCurrentContent()
        {
            CloseContentAnimation(currentList);
        }

        private void addNewCurrentContent(GameObject prefab)
        {
            // Sub-prefabs are instantiated with Injector so their injected members are resolved;
            // parenting with worldPositionStays false keeps the prefab's local layout.
            currentList = GameObjectHelper.InstantiateWithSubPrefabs(prefab, Injector);
            currentList.transform.SetParent(transform, false);

            OpenContentAnimation(currentList);
        }

        private void OpenContentAnimation(GameObject currentContent)
        {
			// Every active IStateAnimation in the panel, including its root, gets Open;
			// CloseContentAnimation mirrors this with Close.
			var animationElements = currentContent.GetComponentsInChildren(typeof(IStateAnimation));
            
			foreach (IStateAnimation anim in animationElements)
            {
                anim.Open();
            }
        }

        private void CloseContentAnimation(GameObject currentContent)
        {
			var animationElements = currentContent.GetComponentsInChildren(typeof(IStateAnimation));
            
			foreach (IStateAnimation anim in animationElements)
            {
                anim.Close();
            }
        }

        private void ReplaceContent(GameObject prefab)
        {
            if (currentList != null)
            {
                removeCurrentContent();
                // Killing tweens targeted at this drops an earlier pending replacement, so rapid
                // state changes build only the last requested prefab.
                DOTween.Kill(this);
                // Timeline: close animations start now, the new panel appears at 0.3 s and the old
                // one is destroyed at 0.8 s.
                DOVirtual.DelayedCall(0.3f, () => delayedDestory(prefab)).SetTarget(this);
            } 
            else
            {
                addNewCurrentContent(prefab);
            }
        }

        private void delayedDestory(GameObject prefab)
        {
            // Destroy receives the old panel before addNewCurrentContent reassigns currentList.
            Destroy(currentList, 0.5f);
            addNewCurrentContent(prefab);
        }

        private void SetBackButtonInteractableState(bool interactable)
        {
            // Back button state goes out as a ButtonStateVO through SetBackButtonState; here only
            // game and mode selection send it.
            var data = new ButtonStateVO {interactable = interactable};
            SetBackButtonState.Dispatch(data);
        }
        
        #endregion
    }
}
