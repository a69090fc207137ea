/*
 * Builds web links from a base address taken from the BILLIARDS_WEB_ADDRESS environment variable,
 * or from a local fallback. Paths are appended directly, so the base needs its trailing slash. A
 * provider other than NONE adds its lower-case name as a path segment.
 */
using System;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Common.Helpers
{
	public static class WebAddress
	{
		public static string BaseAddress = Environment.GetEnvironmentVariable("BILLIARDS_WEB_ADDRESS") ?? "http://127.0.0.1:8080/";

		public static string UrlWithProvider(LoginTypes provider = LoginTypes.NONE)
		{
			return provider == LoginTypes.NONE ? BaseAddress : BaseAddress + provider.ToString().ToLowerInvariant() + "/";
		}

		public static string LinkToApp()
		{
			return BaseAddress + "app";
		}

		public static string LinkToCDN()
		{
			return BaseAddress + "cdn/";
		}

		public const string FeedbackEmail = "feedback@billiards.example";
	}
}
