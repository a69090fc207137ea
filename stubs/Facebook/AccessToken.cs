// Stand-in for the Facebook SDK's AccessToken: the stand-in user's token while signed in with Facebook
// through the Soomla Profile stand-in, else none.
using Soomla.Profile;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public string TokenString { get; private set; }

		public static AccessToken CurrentAccessToken
		{
			get { return SoomlaProfile.IsLoggedIn(Provider.FACEBOOK) ? new AccessToken { TokenString = StandInUser.Token } : null; }
		}
	}
}
