/*
 * Decides what the lobby back button does, based on the app state machine's current state. In cup
 * matching it goes back only when the cup allows it, and asks for confirmation first while the
 * main player is still in play. Training goes back at once, and the tutorial asks before skipping.
 * Any other state goes back unless it is game select, connecting to a table or login. Confirmation
 * windows run their action from the button callback, so the state change happens only when the
 * player presses yes or OK.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Cup;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class LobbyBackButtonActionCommand : Command 
	{
		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public CupModel CupModel { get; set; }

		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }

		[Inject]
		public AppTutorialModel AppTutorialModel {get; set;}

		[Inject]
		public AnalyticsEvents AnalyticsEvents {get; set;}

		[Inject]
		public AnalyticsService AnalyticsService {get; set;}

		public override void Execute()
		{
			if (AppStateModel.FSM.CurrentState == AppStates.MATCHING_CUP_PLAYERS)
			{
				// When canGoBack is false the button does nothing in this state and no window is
				// shown.
				if (CupModel.canGoBack)
				{
					if(CupModel.mainPlayerStillInPlay)
					{
						CreateLeaveCupWindow();
					}else{
						AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
					}
				}
			}
			else if (AppStateModel.FSM.CurrentState == AppStates.TRAINING)
			{
				OnClosePracticeMode();
			}
			else if (AppStateModel.FSM.CurrentState == AppStates.TUTORIAL)
			{
				CreateLeaveTutorialWindow();
			} 
			else if (CanGoBack())
			{
				AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
			}
		}

	    private bool CanGoBack()
	    {
	        return AppStateModel.FSM.CurrentState != AppStates.GAME_SELECT
	            && AppStateModel.FSM.CurrentState != AppStates.CONNECTING_TO_TABLE
	            && !(AppStateModel.FSM.CurrentState == AppStates.LOGIN);
	    }

		internal void CreateLeaveTrainingWindow()
		{
			// The no button gets an empty delegate, so choosing it leaves the app state unchanged.
			var noButton = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", delegate { });
			var yesButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", OnClosePracticeMode);
			var titleElement = new TitleTextDialogWindowElement("IDS_QUESTION_EXIT_TRAINING");
			var buttonsElement = new AnswerButtonsDialogWindowElement(new [] {noButton, yesButton });
			ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, null, buttonsElement);
		}

		internal void CreateLeaveTutorialWindow()
		{
			var noButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", delegate { });
			var yesButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", OnCloseTutorialMode);
			var titleElement = new TitleTextDialogWindowElement("IDS_QUESTION_SKIP_TUTORIAL");
			var buttonsElement = new AnswerButtonsDialogWindowElement(new [] {noButton, yesButton });
			ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, null, buttonsElement);
		}

		internal void CreateLeaveCupWindow()
		{
			var noButton = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", delegate { });
			// Confirming that the player is leaving the cup runs the same handler as leaving
			// practice, which only fires the GO_BACK transition.
			var yesButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", OnClosePracticeMode);
			var titleElement = new TitleTextDialogWindowElement("IDS_CONFIRM_LEAVE_CUP");
			var buttonsElement = new AnswerButtonsDialogWindowElement(new [] {noButton, yesButton });
			ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, null, buttonsElement);
		}

		private void OnClosePracticeMode()
		{
			AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
		}

		/// <summary>
		/// TutorialReady is cleared before the transition, and the cancellation is reported to
		/// analytics after it.
		/// </summary>
		private void OnCloseTutorialMode()
		{
			AppTutorialModel.TutorialReady = false;
			AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
			SendAnalyticsTutorialCancelEvent();
		}

		private void SendAnalyticsTutorialCancelEvent()
		{
			// The event uses the fixed arguments 0 and First_Session rather than values read from
			// AppTutorialModel.
			JSON analyticsEvent = AnalyticsEvents.PrepareTutorialStatusEvent(TutorialStatus.Cancelled, 0, TutorialStartType.First_Session);
			AnalyticsService.SendEvent(analyticsEvent);
		}
	}
}
