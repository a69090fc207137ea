/*
 * Resumes a saved login. If the auto-login model reports a logged-in player, the command marks a
 * login as running and dispatches the request signal for the remembered provider.
 */
namespace Assets.Scripts.Billiards.App.Commands.LoginCommands
{
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.App.Services.LoginService;
    using Assets.Scripts.Common.Helpers;

    using strange.extensions.command.impl;

    public class AutoLoginCommand : Command
    {
        [Inject]
        public AutoLoginModel AutoLoginModel { get; set; }

        [Inject]
        public LoginModel LoginModel { get; set; }

        [Inject]
        public SgsLoginViaFacebookRequestedSignal LoginViaFacebook { get; set; }

        [Inject]
        public SgsLoginViaGooglePlusRequestedSignal LoginViaGooglePlus { get; set; }

        [Inject]
        public SgsLoginViaGuestRequestedSignal LoginViaGuest { get; set; }

        public override void Execute()
        {
            // With no saved login, nothing is dispatched and the during-login flag stays as it
            // was.
            if (!this.AutoLoginModel.IsLogged())
            {
                return;
            }

            // The flag is set before dispatch, so it is already true while the provider signal's
            // handlers run. It is set even if none of the provider checks below matches.
            this.LoginModel.IsDurringLogin.Value = true;
            // Providers are checked in a fixed order, so only the first match dispatches, even if
            // the model reports more than one.
            if (this.AutoLoginModel.IsLoggedTo(LoginProviders.FACEBOOK))
            {
                this.LoginViaFacebook.Dispatch();
            }
            else if (this.AutoLoginModel.IsLoggedTo(LoginProviders.GOOGLE))
            {
                this.LoginViaGooglePlus.Dispatch();
            }
            else if (this.AutoLoginModel.IsLoggedTo(LoginProviders.GUEST))
            {
                this.LoginViaGuest.Dispatch();
            }
        }
    }
}
