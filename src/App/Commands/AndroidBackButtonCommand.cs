/*
 * Decides what the Android back button does, checked in this order: ignore the press, open the
 * concede window during a game, offer to quit from the top-level screens, or otherwise dispatch
 * BackButtonPressedSignal for ordinary back navigation. The concede and quit branches require
 * WindowManagerModel.Count to be zero. So while any window is open, a press that is not ignored
 * always goes to BackButtonPressedSignal. IsInQuittingState is virtual so a subclass can add
 * screens from which back offers to quit.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Logic.Models;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class AndroidBackButtonCommand : Command
    {
        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }

        [Inject]
        public BackButtonPressedSignal BackButtonPressedSignal { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ShowConcedeWindowSignal ShowConcedeWindowSignal { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        [Inject]
        public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        [Inject]
        public AndroidBackButtonStateModel AndroidBackButtonStateModel { get; set; }

        public override void Execute()
        {
            // The ignore check runs first, so a press that should be swallowed never reaches the
            // concede, quit or window logic.
            if (ShouldBeIgnored())
            {
                return;
            }

            if (ShouldShowConcedeWindow())
            {
                ShowConcedeWindowSignal.Dispatch();
            }
            else if(ShouldShowCloseAppWindow())
            {
                CreateCloseAppWindow();
            }
            else
            {
                BackButtonPressedSignal.Dispatch();
            }
        }

        protected bool ShouldBeIgnored()
        {
            if (!AndroidBackButtonStateModel.IsActive)
            {
                return true;
            }

            // Both window-count checks here apply only to the bare screen. With a window open in
            // these states, the press still goes through to BackButtonPressedSignal.
            if(WindowManagerModel.Count == 0 && AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE)
            { 
                return true;
            }

            if(LogicConnectionStatusModel.ReconnectionNotificationActive)
            {
                return true;
            }

            // Example: in TUTORIAL with no window open and TutorialReady false, the press is
            // ignored. Once TutorialReady is true it falls through, and because TUTORIAL is
            // neither PLAYING_GAME nor a quitting state, it dispatches BackButtonPressedSignal.
            if(WindowManagerModel.Count == 0 && AppStateModel.FSM.CurrentState == AppStates.TUTORIAL && !AppTutorialModel.TutorialReady)
            {
                return true;
            }

            return false;
        }

        protected bool ShouldShowConcedeWindow()
        {
            return WindowManagerModel.Count == 0 && AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME;
        }

        protected bool ShouldShowCloseAppWindow()
        {
            return WindowManagerModel.Count == 0 && IsInQuittingState();
        }

        protected virtual bool IsInQuittingState()
        {
            return AppStateModel.FSM.CurrentState == AppStates.GAME_SELECT || AppStateModel.FSM.CurrentState == AppStates.LOGIN;
        }

        internal void CreateCloseAppWindow()
        {
            // Cancel is given an empty callback; OK calls OnQuitApplcation, which quits the
            // application.
            GameObject cancel = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", () => { });
            GameObject ok = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", OnQuitApplcation);
            var title = new TitleTextDialogWindowElement("IDS_QUESTION_EXIT_GAME");
            var answers = new AnswerButtonsDialogWindowElement(new[] { cancel, ok });
            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, answers);
        }

        private void OnQuitApplcation()
        {
            Application.Quit();
        }
    }
}
