/*
 * Performs a guest login with no external provider. Logging in only marks LoginModel as a
 * logged-in guest and passes the guest provider to AutoLoginModel.LoginTo.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using Soomla.Profile;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{

    public class GuestLoginService : ILoginService
    {
        [Inject]
        public LoginModel LoginModel { get; set; }

        [Inject]
        public AutoLoginModel AutoLoginModel { get; set; }

        public void Login()
        {
            LoginModel.LoginType.Value = LoginTypes.GUEST;
            LoginModel.IsLoggedIn.Value = true;
            AutoLoginModel.LoginTo(LoginProviders.GUEST);
        }

        public LoginProviders LoginProvider
        {
            get { return LoginProviders.GUEST; }
        }

        public void Logout()
        {
            // Logout clears only the logged-in flag, so LoginType and the auto-login model keep
            // their values.
            LoginModel.IsLoggedIn.Value = false;
        }
    }
}
