/*
 * Runs a Soomla profile login or logout for one provider and reports each stage through
 * LoginStatusSignal, tagged with the provider name. AttemptLogin first dispatches
 * StartLogingSignal, which the constructor wired to RemoveDelegateListeners. It then reports
 * Attempt, subscribes the event service's handlers to ProfileEvents and calls SoomlaProfile.Login.
 * The provider's answer comes back later through those ProfileEvents handlers on
 * ILoginEventService, not through a return value. Logout clears LoginModel before it reports and
 * calls Soomla.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Models;
using Soomla.Profile;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public class LoginService
    {
        readonly Provider provider;
        readonly ILoginEventService Events;
        readonly LoginModel LoginModel;
        readonly LoginStatusSignal LoginStatusSignal;
        readonly StartLogingSignal StartLogingSignal;

        public LoginService(Provider provider, ILoginEventService Events, LoginModel LoginModel, LoginStatusSignal LoginStatusSignal, StartLogingSignal StartLogingSignal)
        {
            this.provider = provider;
            this.Events = Events;
            this.LoginModel = LoginModel;
            this.LoginStatusSignal = LoginStatusSignal;
            this.StartLogingSignal = StartLogingSignal;
            // Every StartLogingSignal dispatch detaches the event service's handlers; in C#
            // removing a delegate that is not attached does nothing, so the call has no effect
            // when no attempt is running.
            StartLogingSignal.AddListener(RemoveDelegateListeners);
        }

        ~LoginService()
        {
            StartLogingSignal.RemoveListener(RemoveDelegateListeners);
        }

        public void AttemptLogin(bool autoLogin = false)
        {
            // Dispatching before AddDelegateListeners clears handlers left by an earlier attempt.
            // Without it, repeated calls would stack duplicate subscriptions and deliver one
            // provider event several times.
            StartLogingSignal.Dispatch();

            LoginStatusSignal.Dispatch(LoginStatuses.Attempt, provider.ToString());

            AddDelegateListeners();
            CheckCanLogin(autoLogin);
        }

        public void CheckCanLogin(bool autoLogin = false)
        {
            // Starts the provider login with an empty payload string; the result arrives later
            // through ProfileEvents, not from this call.
            SoomlaProfile.Login(provider, string.Empty);
        }

        public void Logout()
        {
            // Clearing the model before the status dispatch means listeners of the Logout status
            // already see IsLoggedIn false and LoginType NONE.
            LoginModel.IsLoggedIn.Value = false;
            LoginModel.LoginType.Value = LoginTypes.NONE;

            LoginStatusSignal.Dispatch(LoginStatuses.Logout, provider.ToString());

            SoomlaProfile.Logout(provider);
        }

        public void AddDelegateListeners()
        {
            ProfileEvents.OnLoginFinished += Events.OnLoginFinished;
            ProfileEvents.OnLoginFailed += Events.OnLoginFailed;
            ProfileEvents.OnLoginCancelled += Events.OnLoginCanceled;
        }

        public void RemoveDelegateListeners()
        {
            ProfileEvents.OnLoginFinished -= Events.OnLoginFinished;
            ProfileEvents.OnLoginFailed -= Events.OnLoginFailed;
            ProfileEvents.OnLoginCancelled -= Events.OnLoginCanceled;
        }

        public void OnLoginFinished()
        {
            // Each outcome method reports its status and then detaches the ProfileEvents handlers,
            // so later provider events are not forwarded until AttemptLogin subscribes again.
            LoginStatusSignal.Dispatch(LoginStatuses.Success, provider.ToString());
            RemoveDelegateListeners();
        }

        public void OnLoginFailed()
        {
            LoginStatusSignal.Dispatch(LoginStatuses.Failed, provider.ToString());
            RemoveDelegateListeners();
        }

        public void OnLoginCanceled()
        {
            LoginStatusSignal.Dispatch(LoginStatuses.Canceled, provider.ToString());
            RemoveDelegateListeners();
        }

        public bool IsLoggedIn()
        {
            // Answers from Soomla's own state for this provider, not from LoginModel.IsLoggedIn.
            return SoomlaProfile.IsLoggedIn(provider);
        }
    }
}
