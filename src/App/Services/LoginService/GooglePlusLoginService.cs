/*
 * Logs in through the Soomla Profile Google provider, tracks progress in the shared LoginModel and
 * reports the outcome through Google-specific signals. Init builds a LoginService with this object
 * as its event receiver, and Login either reports success at once when the provider is already
 * logged in or starts an attempt with a five-second timeout. Soomla's finish, fail and cancel
 * callbacks stop that timeout, detach the LoginService listeners and set the model's login flags.
 * The timeout and these callbacks are linked by using LoginModel as the DOTween target.
 */
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.AnalyticsSignal;
using Assets.Scripts.Common.Managers;
using DG.Tweening;
using Soomla.Profile;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public class GooglePlusLoginService : ILoginEventService, ILoginService
    {
        private LoginService LoginService;

        /// <summary>
        /// Every Soomla call and LoginService call in this class uses this provider.
        /// </summary>
        private Provider provider = Provider.GOOGLE;

        [Inject]
        public GooglePlusLoginSuccededSignal GooglePlusLoginSuccededSignal { get; set; }

        [Inject]
        public GooglePlusLoginCanceledSignal GooglePlusLoginCanceledSignal { get; set; }

        [Inject]
        public GooglePlusLoginFailedSignal GooglePlusLoginFailedSignal { get; set; }

        [Inject]
        public LoginModel LoginModel { get; set; }

        [Inject]
        public LoginStatusSignal LoginStatusSignal { get; set; }

        [Inject]
        public StartLogingSignal StartLogingSignal { get; set; }

        /// <summary>
        /// The interface signals return the injected Google signals, so listeners on either name
        /// get the same dispatches.
        /// </summary>
        public Signal<LoginSuccededData> LoginSuccededSignal
        {
            get { return this.GooglePlusLoginSuccededSignal; }
        }

        public Signal LoginFailedSignal
        {
            get { return GooglePlusLoginFailedSignal; }
        }

        public Signal LoginCanceledSignal
        {
            get { return this.GooglePlusLoginCanceledSignal; }
        }

        /// <summary>
        /// PostConstruct runs after injection, so LoginModel and both signals passed here are
        /// already set.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            LoginService = new LoginService(this.provider, this, LoginModel, LoginStatusSignal, StartLogingSignal);
        }

        public void Login()
        {
            if (SoomlaProfile.IsLoggedIn(provider))
            {
                DispatchLoginSucceded();
            } else
            {
                LoginService.AttemptLogin(false);
                // If no callback arrives within five seconds, the attempt fails with the same
                // steps as OnLoginFailed.
                DOVirtual.DelayedCall(5, () =>
                    {
                        LoginService.OnLoginFailed();
                        LoginService.RemoveDelegateListeners();

                        GooglePlusLoginFailedSignal.Dispatch();
                        LoginModel.IsDurringLogin.Value = false;
                        LoginModel.IsLoggedIn.Value = false;
                    }).SetTarget(LoginModel);
            }
        }

        private void DispatchLoginSucceded()
        {
            // Stops a pending timeout, so it cannot report failure later after a success.
            DOTween.Kill(LoginModel);
            LoginModel.LoginType.Value = LoginTypes.GOOGLE;
            LoginModel.IsDurringLogin.Value = false;
            LoginModel.IsLoggedIn.Value = true;

            var loginSuccededData = Common.Helpers.CreateLoginSuccededDataHelper.GetLoginSuccededData(provider);
            // If no login data can be built for the provider, failure is reported instead of
            // success.
            if (loginSuccededData != null)
            {
                GooglePlusLoginSuccededSignal.Dispatch(loginSuccededData);
            }
            else
            {
                GooglePlusLoginFailedSignal.Dispatch();
            }
        }

        public LoginProviders LoginProvider
        {
            get { return LoginProviders.GOOGLE; }
        }

        public void Logout()
        {
            LoginService.Logout();
        }

        public void OnLoginFinished(UserProfile userProfileJson, bool autologin, string payload)
        {
            // Listeners are detached first, then DispatchLoginSucceded kills the timeout and
            // updates the model.
            LoginService.RemoveDelegateListeners();

            DispatchLoginSucceded();
            LoginService.OnLoginFinished();
        }

        public void OnLoginFailed(Provider provider, string message, bool autoLogin, string payload)
        {
            // The timeout is killed first, so the failure is not reported a second time when it
            // fires.
            DOTween.Kill(LoginModel);
            LoginService.OnLoginFailed();
            LoginService.RemoveDelegateListeners();

            GooglePlusLoginFailedSignal.Dispatch();
            LoginModel.IsDurringLogin.Value = false;
            LoginModel.IsLoggedIn.Value = false;
        }

        public void OnLoginCanceled(Provider provider, bool autoLogin, string payload)
        {
            // Killing the timeout here keeps a cancel from being followed by a failure five
            // seconds later.
            DOTween.Kill(LoginModel);
            LoginService.OnLoginCanceled();
            LoginService.RemoveDelegateListeners();

            GooglePlusLoginCanceledSignal.Dispatch();
            LoginModel.IsDurringLogin.Value = false;
            LoginModel.IsLoggedIn.Value = false;
        }

    }
}
