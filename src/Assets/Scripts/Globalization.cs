/*
 * Picks the locale code from the system language; only Polish differs from the English default.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public static class Globalization
	{
		public static string GetLocale()
		{
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Polish:
					return "pl_PL";
				default:
					return "en_US";
			}
		}
	}
}
