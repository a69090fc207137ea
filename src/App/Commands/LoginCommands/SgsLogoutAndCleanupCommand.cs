/*
 * Logs out of every service. It logs out of the recorded provider and disconnects the cup service
 * only when its status is neither RECONNECTING nor NONE. It then disconnects Sgs, announces the
 * logout, closes all windows, clears auto-login and resets the session model bindings. The login
 * flags are cleared last.
 */
namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using Assets.Scripts.Billiards.App.Callbacks;
    using Assets.Scripts.Billiards.App.Logic.Models;
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.App.Services;
    using Assets.Scripts.Billiards.App.Signals;
    using Assets.Scripts.Billiards.Modules.Cup;
    using Assets.Scripts.Common.Helpers;

    using Gamedesire.SGS.Applogic;

    using strange.extensions.command.impl;

    public class SgsLogoutAndCleanupCommand : Command
    {
        [Inject]
        public IMessageHandler Sgs { get; set; }

        [Inject]
        public LoggedOutFromSgsSignal LoggedOutSignal { get; set; }

        [Inject]
        public RootContext Context { get; set; }

        [Inject]
        public AutoLoginModel AutoLoginModel { get; set; }

        [Inject]
        public LoginModel LoginModel { get; set; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindows { get; set; }

        [Inject]
        public CupService CupService { get; set; }

        [Inject]
        public LogicConnectionStatusModel ConnectionModel { get; set; }

        public override void Execute()
        {
            // This is null when no login command has run Execute.
            if (LoginModel.AuthenticationProvider != null)
            {
                LoginModel.AuthenticationProvider.Logout();
            }

            // A status of NONE is what SGSReconnectionTimeoutCommand sets after a timeout, so a
            // connection already given up is not disconnected twice.
            if (ConnectionModel.TournamentServiceConnectionStatus != SimpleConnectionStatuses.RECONNECTING && ConnectionModel.TournamentServiceConnectionStatus != SimpleConnectionStatuses.NONE)
            {
                CupService.Disconnect();
            }

            this.Sgs.Disconnect();
            this.LoggedOutSignal.Dispatch();
            this.CloseAllWindows.Dispatch();
            this.AutoLoginModel.Logout();
            this.Context.ResetSessionModelsBindings();
            // The flags are cleared after the session bindings reset, so listeners see the
            // logged-out state only once cleanup has run.
            this.LoginModel.IsLoggedIn.Value = false;
            this.LoginModel.IsDurringLogin.Value = false;
        }
    }
}
