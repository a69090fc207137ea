// Stand-in for Soomla Profile (social sign-in and sharing). Login signs in the stand-in user (StandInUser)
// with the asked provider and raises ProfileEvents.OnLoginFinished on the next engine frame, as the SDK
// answers later; Logout forgets the user; a story dialog is only recorded (Stories).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK,
		GOOGLE,
		TWITTER
	}

	public static class ProfileEvents
	{
		public static event Action<UserProfile, bool, string> OnLoginFinished;
		public static event Action<Provider, string, bool, string> OnLoginFailed;
		public static event Action<Provider, bool, string> OnLoginCancelled;

		internal static void LoginFinished(UserProfile profile, string payload)
		{
			if (OnLoginFinished != null)
			{
				OnLoginFinished(profile, false, payload);
			}
		}
	}

	public static class SoomlaProfile
	{
		public static readonly List<string> Stories = new List<string>();
		static readonly Dictionary<Provider, UserProfile> loggedIn = new Dictionary<Provider, UserProfile>();

		public static void Login(Provider provider, string payload = "")
		{
			Action finish = null;
			finish = () =>
			{
				Host.FrameUpdate -= finish;
				var profile = new UserProfile
				{
					ProfileId = StandInUser.Id,
					FirstName = StandInUser.Name,
					AvatarLink = StandInUser.AvatarLink,
					Location = StandInUser.Country,
					Birthday = StandInUser.Birthday,
					Gender = StandInUser.Gender,
					Language = StandInUser.Language
				};
				profile.Extra["access_token"] = new JSONObject { str = StandInUser.Token };
				loggedIn[provider] = profile;
				ProfileEvents.LoginFinished(profile, payload);
			};
			Host.FrameUpdate += finish;
		}

		public static void Logout(Provider provider)
		{
			loggedIn.Remove(provider);
		}

		public static bool IsLoggedIn(Provider provider)
		{
			return loggedIn.ContainsKey(provider);
		}

		public static UserProfile GetStoredUserProfile(Provider provider)
		{
			UserProfile profile;
			loggedIn.TryGetValue(provider, out profile);
			return profile;
		}

		public static void UpdateStoryDialog(Provider provider, string name, string caption, string description, string link, string picture, string payload)
		{
			Stories.Add(string.Join(" | ", provider, name, caption, description, link, picture));
		}
	}
}
