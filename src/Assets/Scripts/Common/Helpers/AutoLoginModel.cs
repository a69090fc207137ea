/*
 * Records which login provider is active as one PlayerPrefs integer flag per LoginProviders value,
 * where 1 means logged in.
 */
using System;
using UnityEngine;
using LoginService = Assets.Scripts.Billiards.App.Services.LoginService;

namespace Assets.Scripts.Common.Helpers
{
	public class AutoLoginModel
	{
		public AutoLoginModel()
		{
			// Only on first run, GUEST is marked logged in, so IsLogged starts out true.
			if (!PlayerPrefs.HasKey(LoginService.LoginProviders.GUEST.ToString()))
			{
				PlayerPrefs.SetInt(LoginService.LoginProviders.GUEST.ToString(), 1);
			}
		}

		public void LoginTo(LoginService.LoginProviders provider)
		{
			// Clearing every flag first leaves just this provider set afterwards.
			Logout();
			PlayerPrefs.SetInt(provider.ToString(), 1);
		}

		public bool IsLoggedTo(LoginService.LoginProviders provider)
		{
			// A missing key reads as 0, so a provider that was never stored counts as logged out.
			return PlayerPrefs.GetInt(provider.ToString()) == 1;
		}

		public bool IsLogged()
		{
			foreach (var value in Enum.GetValues(typeof (LoginService.LoginProviders)))
			{
				if (PlayerPrefs.GetInt(value.ToString()) == 1)
				{
					return true;
				}
			}

			return false;
		}

		public void Logout()
		{
			foreach (var value in Enum.GetValues(typeof (LoginService.LoginProviders)))
			{
				PlayerPrefs.SetInt(value.ToString(), 0);
			}
		}
	}
}
