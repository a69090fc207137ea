/*
 * Three shop signals; only ShopSelectedSignal carries a value, the selected ShopType.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Shop
{
	public class ShopSelectedSignal : Signal<ShopType> { }
	public class ShopContentSwitchingSignal : Signal { }
	public class ShopContentSwitchedSignal : Signal { }
}
