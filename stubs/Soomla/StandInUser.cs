// Stand-in sign-in user shared by the Soomla Profile and Facebook stand-ins: one local user whose details come
// from environment variables (defaults below) and may be set by the caller before logging in.
using System;

namespace Soomla.Profile
{
	public static class StandInUser
	{
		public static string Id = Setting("BILLIARDS_STANDIN_USER_ID", "1000001");
		public static string Token = Setting("BILLIARDS_STANDIN_USER_TOKEN", "standin-token");
		public static string Name = Setting("BILLIARDS_STANDIN_USER_NAME", "Player");
		public static string AvatarLink = Setting("BILLIARDS_STANDIN_USER_AVATAR", "");
		public static string Country = Setting("BILLIARDS_STANDIN_USER_COUNTRY", "GB");
		public static string Birthday = Setting("BILLIARDS_STANDIN_USER_BIRTHDAY", "");
		public static string Gender = Setting("BILLIARDS_STANDIN_USER_GENDER", "");
		public static string Language = Setting("BILLIARDS_STANDIN_USER_LANGUAGE", "en");

		static string Setting(string name, string fallback)
		{
			return Environment.GetEnvironmentVariable(name) ?? fallback;
		}
	}
}
