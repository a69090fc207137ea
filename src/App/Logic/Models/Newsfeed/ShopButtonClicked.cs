/*
 * Signal carrying the ShopType that a clicked shop button targets.
 */
using Assets.Scripts.Billiards.Modules.Shop;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Logic.Models.Newsfeed
{
	public class ShopButtonClicked : Signal<ShopType> { }
}
