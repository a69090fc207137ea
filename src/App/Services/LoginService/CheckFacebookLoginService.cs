/*
 * Logs in through the Soomla profile provider for Facebook and reports the outcome through three
 * injected signals. When Soomla already reports a login, success data is built and sent at once.
 * Otherwise StartLogingSignal fires, handlers are attached to the static ProfileEvents and a
 * Soomla login starts; whichever of finish, fail or cancel arrives detaches them and fires the
 * matching signal. A success with no data from CreateLoginSuccededDataHelper is reported as a
 * failure.
 */
using Assets.Scripts.Billiards.App.Models;
using Soomla.Profile;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public class CheckFacebookLoginService : ILoginEventService, ILoginService
    {
        private Provider provider = Provider.FACEBOOK;

        [Inject]
        public FacebookLoginSuccededSignal FacebookLoginSuccededSignal { get; set; }

        [Inject]
        public FacebookLoginCanceledSignal FacebookLoginCanceledSignal { get; set; }

        [Inject]
        public FacebookLoginFailedSignal FacebookLoginFailedSignal { get; set; }

        [Inject]
        public StartLogingSignal StartLogingSignal { get; set; }

        /// <summary>
        /// These ILoginEventService properties return the injected Facebook signals typed as their
        /// base Signal types.
        /// </summary>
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

        public void Login()
        {
            if (SoomlaProfile.IsLoggedIn(provider))
            {
                // Detaches any handlers still attached from an earlier unfinished attempt before
                // reporting the existing login.
                RemoveListener();
                var loginSuccededData = Common.Helpers.CreateLoginSuccededDataHelper.GetLoginSuccededData(provider);
                // A null result from the helper is reported through the failed signal instead of
                // the success signal.
                if (loginSuccededData != null)
                {
                    FacebookLoginSuccededSignal.Dispatch(loginSuccededData);
                } else
                {
                    FacebookLoginFailedSignal.Dispatch();
                }
            } else
            {
                // The start signal fires before the handlers are attached and the Soomla login
                // begins.
                StartLogingSignal.Dispatch();
                AddListener();
                SoomlaProfile.Login(Provider.FACEBOOK);
            }
        }

        public LoginProviders LoginProvider
        {
            get { return LoginProviders.FACEBOOK; }
        }

        private void AddListener()
        {
            // ProfileEvents are static, so while these handlers are attached the events keep this
            // instance reachable and deliver every login event to it.
            ProfileEvents.OnLoginFinished += OnLoginFinished;
            ProfileEvents.OnLoginFailed += OnLoginFailed;
            ProfileEvents.OnLoginCancelled += OnLoginCanceled;
        }
        private void RemoveListener()
        {
            ProfileEvents.OnLoginFinished -= OnLoginFinished;
            ProfileEvents.OnLoginFailed -= OnLoginFailed;
            ProfileEvents.OnLoginCancelled -= OnLoginCanceled;
        }

        private void DispatchLoginSucceded()
        {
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

        /// <summary>
        /// Logout only calls Soomla; it neither detaches handlers nor fires any signal.
        /// </summary>
        public void Logout()
        {
            SoomlaProfile.Logout(provider);
        }

        public void OnLoginFinished(UserProfile userProfileJson, bool autologin, string payload)
        {
            // Handlers are detached before the signal is sent here, while the fail and cancel
            // paths send their signal first and detach afterwards.
            RemoveListener();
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

        public void OnLoginFailed(Provider provider, string message, bool autoLogin, string payload)
        {
            FacebookLoginFailedSignal.Dispatch();
            RemoveListener();
        }

        public void OnLoginCanceled(Provider provider, bool autoLogin, string payload)
        {
            FacebookLoginCanceledSignal.Dispatch();
            RemoveListener();
        }

    }
}
