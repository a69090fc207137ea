/*
 * Performs a Facebook login, keeps LoginModel in step with the outcome and hands login start and
 * listener handling to a LoginService helper built after injection. An existing Soomla login is
 * reported straight away. Otherwise the helper is asked to log in, with a flag saying whether the
 * package checked here is missing. The finish, fail and cancel callbacks notify the helper, detach
 * its listeners, fire the matching Facebook signal and set the model's login flags.
 */
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.AnalyticsSignal;
using Soomla.Profile;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public class FacebookLoginService : ILoginEventService, ILoginService
    {
        /// <summary>
        /// Created in Init and null until then, so Login and Logout need injection and Init to have
        /// completed.
        /// </summary>
        private LoginService LoginService;

        private Provider provider = Provider.FACEBOOK;

        [Inject]
        public FacebookLoginSuccededSignal FacebookLoginSuccededSignal { get; set; }

        [Inject]
        public FacebookLoginCanceledSignal FacebookLoginCanceledSignal { get; set; }

        [Inject]
        public FacebookLoginFailedSignal FacebookLoginFailedSignal { get; set; }

        [Inject]
        public LoginModel LoginModel { get; set; }

        [Inject]
        public LoginStatusSignal LoginStatusSignal { get; set; }

        [Inject]
        public StartLogingSignal StartLogingSignal { get; set; }

        public Signal<LoginSuccededData> LoginSuccededSignal
        {
            get { return this.FacebookLoginSuccededSignal; }
        }

        public Signal LoginFailedSignal
        {
            get { return FacebookLoginFailedSignal; }
        }

        public Signal LoginCanceledSignal
        {
            get { return this.FacebookLoginCanceledSignal; }
        }

        [PostConstruct]
        public void Init()
        {
            // Runs after injection because it passes the injected model and signals into the
            // helper along with this object.
            LoginService = new LoginService(this.provider, this, LoginModel, LoginStatusSignal, StartLogingSignal);
        }

        public void Login()
        {
            if (SoomlaProfile.IsLoggedIn(provider))
            {
                DispatchLoginSucceded();
            } else
            {
                 // The flag is true when AndroidHelpers reports the given package id as not
                 // installed.
                 bool useDefaultFacebookLogin = AndroidHelpers.CheckAppIsInstalled("com.facebook.katana") == false;
                LoginService.AttemptLogin(useDefaultFacebookLogin);
            }
        }

        public LoginProviders LoginProvider
        {
            get { return LoginProviders.FACEBOOK; }
        }

        private void DispatchLoginSucceded()
        {
            // The model is updated before either signal is sent, so listeners read the finished
            // login state.
            LoginModel.IsDurringLogin.Value = false;
            LoginModel.LoginType.Value = LoginTypes.FACEBOOK;
            LoginModel.IsLoggedIn.Value = true;

            var loginSuccededData = Common.Helpers.CreateLoginSuccededDataHelper.GetLoginSuccededData(provider);
            if (loginSuccededData != null)
            {
                FacebookLoginSuccededSignal.Dispatch(loginSuccededData);
            }
            else
            {
                FacebookLoginFailedSignal.Dispatch();
            }
        }

        public void Logout()
        {
            // Logout is skipped when the helper reports no current login.
            if (LoginService.IsLoggedIn())
            {
                LoginService.Logout();
            }
        }

        public void OnLoginFinished(UserProfile userProfileJson, bool autologin, string payload)
        {
            // On success, listeners are detached and the signal is sent before the helper's own
            // OnLoginFinished runs.
            LoginService.RemoveDelegateListeners();
            DispatchLoginSucceded();
            LoginService.OnLoginFinished();
        }

        public void OnLoginFailed(Provider provider, string message, bool autoLogin, string payload)
        {
            // The helper is notified first. The model flags are cleared only after the signal is
            // dispatched, so listeners called during Dispatch still see the earlier values.
            LoginService.OnLoginFailed();
            LoginService.RemoveDelegateListeners();
                
            FacebookLoginFailedSignal.Dispatch();
            LoginModel.IsDurringLogin.Value = false;
            LoginModel.IsLoggedIn.Value = false;
        }

        public void OnLoginCanceled(Provider provider, bool autoLogin, string payload)
        {
            LoginService.OnLoginCanceled();
            LoginService.RemoveDelegateListeners();

            FacebookLoginCanceledSignal.Dispatch();
            LoginModel.IsDurringLogin.Value = false;
            LoginModel.IsLoggedIn.Value = false;
        }

    }
}
