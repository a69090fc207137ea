/*
 * Ends the login flow by moving the app state machine to the lobby when the tutorial is finished,
 * or to the tutorial start otherwise.
 */
namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using Assets.Scripts.Billiards.App.Models;

    using strange.extensions.command.impl;

    public class LoginFlowFinishedCommand : Command
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        public override void Execute()
        {
            this.AppStateModel.FSM.ChangeState(this.AppTutorialModel.TutorialFinished ? AppTransitions.GO_TO_LOBBY : AppTransitions.START_TUTORIAL);
        }
    }
}
