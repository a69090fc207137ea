/*
 * Callbacks for the outcome of a Soomla Profile login: finished with a user profile, failed with a
 * message, or canceled.
 */
using Soomla.Profile;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public interface ILoginEventService
    {
        void OnLoginFinished(UserProfile userProfileJson, bool autologin, string payload);
        void OnLoginFailed(Provider provider, string message, bool autoLogin, string payload);
        void OnLoginCanceled(Provider provider, bool autoLogin, string payload);
    }
}
