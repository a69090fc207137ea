/*
 * Maps a window kind to an analytics purchase place. NONE means no window is open, so it maps to
 * the lobby; kinds without a place of their own fall back to Other.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public static class WindowExtensions
	{
		public static PurchasePlaces GetAnalyticsPurchasePlace(this Window window)
		{
			switch (window)
			{
				case Window.NONE: return PurchasePlaces.Lobby;
				case Window.SHOP: return PurchasePlaces.Shop;
				case Window.RESULT_SCREEN: return PurchasePlaces.Result_Screen;
				case Window.PLAYER_PROFILE: return PurchasePlaces.Player_Profile;
				default: return PurchasePlaces.Other;
			}
		}
	}
}
