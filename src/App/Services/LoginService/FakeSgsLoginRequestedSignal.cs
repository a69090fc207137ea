/*
 * Declares the StrangeIoC signal types for the login flow. Most are payload-free: login requests,
 * login start, and per-provider cancellation and failure. The success signals carry the provider's
 * user id and access token in a LoginSuccededData, and one signal carries friends data as JSON.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
    public class SgsLoginViaGuestRequestedSignal : Signal { }

    public class SgsLoginViaFacebookRequestedSignal : Signal { }

    public class SgsLoginViaGooglePlusRequestedSignal : Signal { }

    public class FakeSgsLoginRequestedSignal : Signal { }

    public class StartLogingSignal : Signal { }

    public class FacebookLoginSuccededSignal : Signal<LoginSuccededData> { }

    public class GooglePlusLoginSuccededSignal : Signal<LoginSuccededData> { }

    public class FacebookLoginCanceledSignal : Signal { }

    public class GooglePlusLoginCanceledSignal : Signal { }

    public class FacebookLoginFailedSignal : Signal { }

    public class GooglePlusLoginFailedSignal : Signal { }

    /// <summary>
    /// Immutable value passed with the success signals; the constructor stores both strings exactly
    /// as given, without checking for null or empty.
    /// </summary>
    public class LoginSuccededData
    {
        public readonly string UserId;
        public readonly string AccessToken;

        public LoginSuccededData(string UserId, string AccessToken)
        {
            this.UserId = UserId;
            this.AccessToken = AccessToken;
        }
    }

    public class ParseFriendsDataSignal : Signal<JSON> { }
}
