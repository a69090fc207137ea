/*
 * Waits for the app to leave the playing, connecting and results states, then waits for the window
 * animation flag to turn false. Only then does it load, inject and show the cup winner screen.
 * Each handler unsubscribes itself once its condition is met, so the screen is shown at most once
 * per command run.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
	public class ShowCupWinnerScreenCommand : Command
	{
		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }

		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public ChangeStateSignal ChangeStateSignal { get; set; }

		[Inject]
		public WindowAnimationModel WindowAnimationModel { get; set; }

		public override void Execute () {
			ChangeStateSignal.AddListener (OnAppStateChanged);
		}

		private void OnAppStateChanged(FSMStateChangedArgs<AppStates, AppTransitions> states)
		{
			if (states.CurrentState != AppStates.PLAYING_GAME 
			    && states.CurrentState != AppStates.CONNECTING_TO_TABLE 
			    && states.CurrentState != AppStates.GAME_RESULTS) {
				Debug.LogWarning ("CUP APPSTATE");
				ChangeStateSignal.RemoveListener (OnAppStateChanged);
				WindowAnimationModel.IsAnimationPlay.ValueChanged += OnAnimationPlay;
			}
		}

		private void OnAnimationPlay()
		{
			Debug.LogWarning ("CUP ANIMATION: " + WindowAnimationModel.IsAnimationPlay.Value);
			// Only a change to false counts. A change to true keeps the handler subscribed for the
			// next change.
			if(!WindowAnimationModel.IsAnimationPlay.Value)
			{
				WindowAnimationModel.IsAnimationPlay.ValueChanged -= OnAnimationPlay;

				ShowWinnerWindow();
			}
		}

		private void ShowWinnerWindow()
		{
			var prefab = Object.Instantiate(Resources.Load<GameObject> ("Prefabs/Lobby/Cup/WinnerScreen/CupWinnerScreen"));
			// Sub-prefabs get their injections before the window signal dispatches the instance.
			GameObjectHelper.InjectAndSpawnSubPrefabs (prefab, Injector);
			ShowWindowSignal.Dispatch (new WindowContentVO (prefab, false, Window.WINNER_SCREEN, true));
		}
	}
}
