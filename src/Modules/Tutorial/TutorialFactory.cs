/*
 * Builds the four-step tutorial at startup and hands it to the TutorialEngine. Start picks
 * per-game ball layouts and target balls, assembles each step as a SequenceTutorialStep of
 * actions, and begins at the step after the last finished one. Update turns mouse button 0 up and
 * down into the TouchUp and TouchDown signals that the tap and aim actions receive. While alive,
 * the factory watches the app state machine and marks the tutorial finished once the player
 * reaches game selection.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Billiards.Modules.Tutorial.Actions;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using TapAction = Assets.Scripts.Billiards.Modules.Tutorial.Actions.TapAction;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
	public class TutorialFactory : StrangeBehaviour
	{
		[SerializeField]
		private TutorialEngine TutorialEngine;
		[SerializeField]
		private Image fadeOverlay;
		/// <summary>
		/// Needs at least five entries, because Start uses indices 0 to 4; the entry at index 2
		/// must contain a TapIndicator.
		/// </summary>
		[SerializeField]
		private List<GameObject> tutorialStepIndicators;
		[SerializeField]
		private Transform thirdStepTappingPosition;
		[SerializeField]
		private GameObject welcomeNotification;
		[SerializeField]
		private GameObject thankYouNotification;
		/// <summary>
		/// Copied into the static SequenceTutorialStep limit in Start.
		/// </summary>
		[SerializeField]
		private int maxFailedAttemts = 3;

		/// <summary>
		/// Used to inject the actions and steps created with new, since the container does not
		/// build them.
		/// </summary>
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PhysicsEngine PhysicsEngine { get; set; }

		[Inject]
		public AppTutorialModel AppTutorialModel { get; set; }

		[Inject]
		public StrengthMetterModel StrengthMetterModel { get; set; }

		[Inject]
		public PreciseAimingModel PreciseAimingModel { get; set; }

		[Inject]
		public PowerUpModel PowerUpModel { get; set; }

		[Inject]
		public SpinAimModel SpinAimModel { get; set; }

		/// <summary>
		/// Shared by the aim and tap actions across the steps; Update dispatches them from mouse
		/// input.
		/// </summary>
		private readonly Signal TouchUp = new Signal();
		private readonly Signal TouchDown = new Signal();

		protected override void Start()
		{
			base.Start();
			// The field is static, so the factory that starts last sets the limit for every
			// sequence step.
			SequenceTutorialStep.MaximumFailedAttemtps = maxFailedAttemts;

			// Both lists are indexed by step: four table layouts, and two target balls for the aim
			// and pot actions.
			var tutorialTableData = GetTutorialTableData();
			var ballsToPot = GetBallsToPot();

			// The true argument also finds the TapIndicator while the indicator object is
			// inactive.
			var tapIndicator = tutorialStepIndicators[2].GetComponentsInChildren<TapIndicator>(true)[0];

			// Step 1 aims at the first target ball with the strength, precise aiming, power-up and
			// spin controls set inactive. Step 2 shows the strength meter and pots that ball. Step
			// 3 waits for a tap, moves the tap indicator to thirdStepTappingPosition over one
			// second, and waits for a second tap. Step 4 shows precise aiming to aim at the second
			// target, then the strength meter to pot it.
			TutorialEngine.TutorialSteps = new List<ITutorialStep>()
			{
				new SequenceTutorialStep(
						new SetupTableAction(tutorialTableData[0]).Inject(Injector),
						new SetObjectActiveAction(tutorialStepIndicators[0], true),
						new SetActiveAction(false, StrengthMetterModel.IsVisible, PreciseAimingModel.IsVisible, PowerUpModel.IsVisible, SpinAimModel.IsVisible),
						new AimOnBallAction(TouchUp, TouchDown, ballsToPot[0], tutorialStepIndicators[0]).Inject(Injector),
						new FadeOutAction(fadeOverlay),
						new SetObjectActiveAction(tutorialStepIndicators[0], false)
				).Inject(Injector),
				new SequenceTutorialStep(
						new SetupTableAction(tutorialTableData[1]).Inject(Injector),
						new SetActiveAction(false, PreciseAimingModel.IsVisible, PowerUpModel.IsVisible, SpinAimModel.IsVisible),
						new FadeInAction(fadeOverlay),
						new SetActiveAction(true, StrengthMetterModel.IsVisible, StrengthMetterModel.IsActive),
						new SetObjectActiveAction(tutorialStepIndicators[1], true),
						new PotBallAction(ballsToPot[0], tutorialStepIndicators[1]).Inject(Injector),
						new SetObjectActiveAction(tutorialStepIndicators[1], false),
						new FadeOutAction(fadeOverlay)
				).Inject(Injector),
				new SequenceTutorialStep(
						new SetupTableAction(tutorialTableData[2]).Inject(Injector),
						new SetActiveAction(false, StrengthMetterModel.IsVisible, PreciseAimingModel.IsVisible, PowerUpModel.IsVisible, SpinAimModel.IsVisible),
						new SetObjectActiveAction(tutorialStepIndicators[2], true),
						new FadeInAction(fadeOverlay),
						new TapAction(TouchUp, TouchDown, tapIndicator),
						new FadeOutToValueForTimeAction(tutorialStepIndicators[2], 0.5f, 1f),
						new MoveToAction(tapIndicator.transform, thirdStepTappingPosition.position, 1f),
						new TapAction(TouchUp, TouchDown, tapIndicator),
						new SetObjectActiveAction(tutorialStepIndicators[2], false),
						new FadeOutAction(fadeOverlay)
				).Inject(Injector),
				new SequenceTutorialStep(
						new SetupTableAction(tutorialTableData[3]).Inject(Injector),
						new SetActiveAction(false, StrengthMetterModel.IsVisible, StrengthMetterModel.IsActive, PowerUpModel.IsVisible, SpinAimModel.IsVisible),
						new SetObjectActiveAction(tutorialStepIndicators[4], false),
						new FadeInAction(fadeOverlay),
						new SetActiveAction(true, PreciseAimingModel.IsVisible),
						new SetObjectActiveAction(tutorialStepIndicators[3], true),
						new AimOnBallAction(TouchUp, TouchDown, ballsToPot[1], tutorialStepIndicators[3]).Inject(Injector),
						new SetObjectActiveAction(tutorialStepIndicators[3], false),
						new SetActiveAction(true, StrengthMetterModel.IsVisible, StrengthMetterModel.IsActive),
						new SetObjectActiveAction(tutorialStepIndicators[4], true),
						new PotBallAction(ballsToPot[1], tutorialStepIndicators[4]).Inject(Injector),
						new SetObjectActiveAction(tutorialStepIndicators[4], false)
				).Inject(Injector),
			};

			TutorialEngine.Setup(GetStartStep());

			// Unsubscribed in OnDestroy, so the state machine stops calling this behaviour once it
			// is destroyed.
			AppStateModel.FSM.StateChanged += OnStateChanged;
		}

		private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
		{
			// Only entering GAME_SELECT, or entering GAME_MODE_SELECT while the current game is
			// Snooker, finishes the tutorial; every other state returns early.
			if (e.CurrentState != AppStates.GAME_SELECT
			    && !(AppStateModel.CurrentGame == GameTypes.Snooker && e.CurrentState == AppStates.GAME_MODE_SELECT))
			{
				return;
			}

			AppTutorialModel.FinishTutorial();
		}

		private int GetStartStep()
		{
			// Example: with the tutorial unfinished and LastFinishedStep 1, it starts at 2, the
			// tap step; a finished tutorial starts again from 0.
			return AppTutorialModel.TutorialFinished ? 0 : AppTutorialModel.LastFinishedStep + 1;
		}

		private List<int> GetBallsToPot()
		{
			// Index 0 serves the first aim and pot steps, and index 1 serves the final step;
			// snooker uses ball 1 for both.
			return AppStateModel.CurrentGame == GameTypes.Snooker ? new List<int>{1, 1} : new List<int> {8, 13};
		}

		/// <summary>
		/// Returns one HistoryData per tutorial step for the current game, each pairing an Alpha
		/// value with a layout string from TutorialTableDescription.
		/// </summary>
		private List<HistoryData> GetTutorialTableData()
		{
			// Each layout lists the ball ids that step needs, including its target ball; the
			// fourth layout is the third plus ball 1, the second target.
			var snookerTutorialTableData = new List<HistoryData>
			{
				new HistoryData
				{
					// Every layout is sized by PhysicsEngine.Balls.Count, so any ball not listed
					// is marked under_table; the first two layouts share positions and differ only
					// in Alpha.
					Alpha = 0.447202527480163,
					tableDescription = new TutorialTableDescription (PhysicsEngine.Balls.Count,
						new TutorialBallDescription(0, -0.7415012001991272, 0.1188787579536438),
						new TutorialBallDescription(1, 1.247430443763733, -0.6064481139183044)).ToString()
				},
				new HistoryData
				{
					Alpha = 0.347202527480163,
					tableDescription = new TutorialTableDescription (PhysicsEngine.Balls.Count,
						new TutorialBallDescription(0, -0.7415012001991272, 0.1188787579536438),
						new TutorialBallDescription(1, 1.247430443763733, -0.6064481139183044)).ToString()
				},
				new HistoryData
				{
					Alpha = -0.47594213485717773,
					tableDescription = new TutorialTableDescription (PhysicsEngine.Balls.Count,
						new TutorialBallDescription(0, -0.7453276515007019, -0.2566583752632141),
						new TutorialBallDescription(11, -1.1974968910217285, -0.4964902997016907),
						new TutorialBallDescription(20, -0.9291429905891418, -0.4701635723114014)).ToString()
				},
				new HistoryData
				{
					Alpha = 2.48384119969446,
					tableDescription = new TutorialTableDescription (PhysicsEngine.Balls.Count,
						new TutorialBallDescription(0, -0.7453276515007019, -0.2566583752632141),
						new TutorialBallDescription(1, -1.2474497556686401, -0.6093988418579102),
						new TutorialBallDescription(11, -1.1974968910217285, -0.4964902997016907),
						new TutorialBallDescription(20, -0.9291429905891418, -0.4701635723114014)).ToString()
				}
			};

			// Same structure as the snooker list, with target balls 8 and then 13, matching
			// GetBallsToPot.
			var billiardTutorialTableData = new List<HistoryData>
			{
				new HistoryData
				{
					Alpha = 0.447202527480163,
					tableDescription = new TutorialTableDescription (PhysicsEngine.Balls.Count,
						new TutorialBallDescription(0, -0.5010212063789368, -0.08715301752090454),
						new TutorialBallDescription(8, 0.9476350545883179, -0.4626385569572449)).ToString()
				},
				new HistoryData
				{
					Alpha = 0.233733531701632,
					tableDescription = new TutorialTableDescription (PhysicsEngine.Balls.Count,
						new TutorialBallDescription(0, -0.5010212063789368, -0.08715301752090454),
						new TutorialBallDescription(8, 0.9476350545883179, -0.4626385569572449)).ToString()
				},
				new HistoryData
				{
					Alpha = -0.47594213485717773,
					tableDescription = new TutorialTableDescription (PhysicsEngine.Balls.Count,
						new TutorialBallDescription(0, -0.3303501009941101, -0.01959824562072754),
						new TutorialBallDescription(6, -0.8861694593429565, -0.3204471969604492),
						new TutorialBallDescription(8, -0.6269565224647522, -0.3125852346420288)).ToString()
				},
				new HistoryData
				{
					Alpha = 2.49901881574123,
					tableDescription = new TutorialTableDescription (PhysicsEngine.Balls.Count,
						new TutorialBallDescription(0, -0.3303501009941101, -0.01959824562072754),
						new TutorialBallDescription(6, -0.8861694593429565, -0.3204471969604492),
						new TutorialBallDescription(8, -0.6269565224647522, -0.3125852346420288),
						new TutorialBallDescription(13, -0.9551159143447876, -0.4625602960586548)).ToString()
				}
			};
			// Any game other than Snooker gets the billiard layouts.
			return AppStateModel.CurrentGame == GameTypes.Snooker ? snookerTutorialTableData : billiardTutorialTableData;
		}

		public void Update()
		{
			// Release is checked before press, so a press and release in the same frame dispatch
			// TouchUp first.
			if (Input.GetMouseButtonUp(0))
			{
				TouchUp.Dispatch();
			}
			if (Input.GetMouseButtonDown(0))
			{
				TouchDown.Dispatch();
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			AppStateModel.FSM.StateChanged -= OnStateChanged;
		}
	}
}
