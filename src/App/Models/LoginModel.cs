/*
 * Holds login state as observable values plus the active login service, and provides extensions
 * that turn a LoginTypes value into a display label or a LoginProviders value.
 */
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Common.Helpers;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.App.Models
{
    public class LoginModel
    {
        public LoginModel()
        {
            // Starts logged out, not during a login, with login type NONE, so listeners see
            // defined values before any login happens.
            IsLoggedIn = new NotifiableValue<bool>(false);
            IsDurringLogin = new NotifiableValue<bool>(false);
            LoginType = new NotifiableValue<LoginTypes>(LoginTypes.NONE);
        }

        public ILoginService AuthenticationProvider { get; set; }
        public NotifiableValue<bool> IsLoggedIn { get; set; }
        public NotifiableValue<bool> IsDurringLogin { get; set; }
        public NotifiableValue<LoginTypes> LoginType { get; set; }

        /// <summary>
        /// Public delegate field that is null until something assigns it.
        /// </summary>
        public UnityAction OnPlayerGamestateRetrievedHandler;
    }

    public static class LoginTypesExtensions
    {
        /// <summary>
        /// Maps each of the five handled login types to a short display label; any other value
        /// throws NotImplementedException.
        /// </summary>
        public static string ToPrettyString(this LoginTypes loginType)
        {
            switch (loginType)
            {
                case LoginTypes.FACEBOOK:
                    return "FB";

                case LoginTypes.FAKE:
                    return "Fake";

                case LoginTypes.GOOGLE:
                    return "GooglePlus";

                case LoginTypes.GUEST:
                    return "Guest";

                case LoginTypes.NONE:
                    return "Unknown";

                default:
                    throw new System.NotImplementedException("LoginTypesExtensions:ToPreatyString");
            }
        }

        /// <summary>
        /// NONE has no provider counterpart, so it falls to the default and throws
        /// NotImplementedException, as does any unlisted value.
        /// </summary>
        public static LoginProviders ToLoginProvider(this LoginTypes loginType)
        {
            switch (loginType)
            {
                case LoginTypes.FACEBOOK:
                    return LoginProviders.FACEBOOK;

                case LoginTypes.FAKE:
                    return LoginProviders.FAKE;

                case LoginTypes.GOOGLE:
                    return LoginProviders.GOOGLE;

                case LoginTypes.GUEST:
                    return LoginProviders.GUEST;

                default:
                    throw new System.NotImplementedException("LoginTypesExtensions:ToPreatyString");
            }
        }
    }
}
