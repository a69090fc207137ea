/*
 * Builds login success data from the profile SoomlaProfile has stored for a provider, taking its
 * profile id and its access_token extra, and returns null when no profile is stored.
 */
using Soomla.Profile;
using LoginService = Assets.Scripts.Billiards.App.Services.LoginService;

namespace Assets.Scripts.Common.Helpers
{
	public class CreateLoginSuccededDataHelper
	{
		public static LoginService.LoginSuccededData GetLoginSuccededData(Provider provider)
		{
			var profile = SoomlaProfile.GetStoredUserProfile(provider);
			if (profile != null)
			{
				var uid = profile.ProfileId;
				var token = profile.Extra["access_token"].str;
				return new LoginService.LoginSuccededData(uid, token);
			}

			return null;
		}
	}
}
