/*
 * Runs the one-shot callback that SgsLoginCommand.ConnectToServer stores in LoginModel.
 */
namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using Assets.Scripts.Billiards.App.Models;

    using strange.extensions.command.impl;

    public class FirstGamestateLoadedCommand : Command
    {
        [Inject]
        public LoginModel LoginModel { get; set; }

        public override void Execute()
        {
            if (this.LoginModel.OnPlayerGamestateRetrievedHandler != null)
            {
                this.LoginModel.OnPlayerGamestateRetrievedHandler.Invoke();
                // The callback is cleared after it runs, so later gamestate loads in the same
                // session do not finish login again.
                this.LoginModel.OnPlayerGamestateRetrievedHandler = null;
            }
        }
    }
}
