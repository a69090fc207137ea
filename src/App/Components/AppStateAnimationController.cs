/*
 * Shows or hides this object through its IInOutAnimation, depending on whether the app's state
 * machine is in one of the listed states. Start caches the animation and subscribes to both the
 * state-change event and the all-windows-closed signal, and OnDestroy removes both. Either trigger
 * ends in UpdateAnimationState, which animates in when AppInDesiredState is true and out
 * otherwise. State changes are ignored while the top window has a TopBarUpdateController, so the
 * re-evaluation then waits for all windows to close.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Common.Helpers;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Components
{
	public class AppStateAnimationController : StrangeBehaviour
	{
		/// <summary>
		/// When true the list is inverted, and the object animates in for every state not in
		/// actionStates.
		/// </summary>
		[SerializeField]        
		private bool outOnDesiredState = false;
        [SerializeField]
        private List<AppStates> actionStates;

        [Inject]
		public AllWindowClosedSignal AllWindowClosedSignal { get; set; }
		[Inject]
		public AppStateModel AppStateModel { get; set; }
		[Inject]
		public WindowManagerModel WindowManager { get; set; }
		protected IInOutAnimation inOutAnimation = null;

        protected override void Start()
		{
			base.Start();
			// Must run before the subscriptions below, since both handlers end up calling into
			// inOutAnimation.
			inOutAnimation = GetComponent<IInOutAnimation>();

			AllWindowClosedSignal.AddListener(onWindowsClosed);

			AppStateModel.FSM.StateChanged += OnStateChange;
		}

		protected override void OnDestroy()
		{
			AppStateModel.FSM.StateChanged -= OnStateChange;

			AllWindowClosedSignal.RemoveListener(onWindowsClosed);

			base.OnDestroy();
		}

		private void onWindowsClosed()
		{
            UpdateAnimationState();
		}

		private void OnStateChange(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
		{
			if (WindowManager.TopWindowGetComponent<TopBarUpdateController>() != null)
			{
                return;
			}
            UpdateAnimationState();
		}

        public void UpdateAnimationState()
        {
            if (AppInDesiredState())
            {
                inOutAnimation.AnimateIn(WindowAnimationModel.AnimationSpeed.Fast);
            }
            else
            {
                inOutAnimation.AnimateOut(WindowAnimationModel.AnimationSpeed.Fast);
            }
        }

        private bool AppInDesiredState()
        {
            // Example: with actionStates holding A and the current state A, this is true normally
            // but false with outOnDesiredState set, so the object animates out in A.
            return outOnDesiredState ? !actionStates.Contains(this.AppStateModel.FSM.CurrentState) : actionStates.Contains(this.AppStateModel.FSM.CurrentState);
        }

        internal void RemoveAppState(AppStates appStateToBeDeleted)
        {
            // A state that isn't listed leaves the list unchanged, and only the first copy of a
            // duplicate is removed; the animation is not re-evaluated here.
            if (actionStates.Contains(appStateToBeDeleted))
            {
                actionStates.Remove(appStateToBeDeleted);
            }
        }
    }
}
