/*
 * Signal pairs for four shop sections. The Requested signal has no payload and asks for a
 * section's view data. The matching Prepared signal carries that section's list of ShopItemVO.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public class GalsaroShopViewDataRequestedSignal : Signal { }
    public class GalsaroShopViewDataPreparedSignal : Signal<List<ShopItemVO>> { }
    public class GoldShopViewDataRequestedSignal : Signal { }
    public class GoldShopViewDataPreparedSignal : Signal<List<ShopItemVO>> { }
    public class PowerUpsShopViewDataRequestedSignal : Signal { }
    public class PowerUpsShopViewDataPreparedSignal : Signal<List<ShopItemVO>> { }
    public class ScratchcardsShopViewDataRequestedSignal : Signal { }
    public class ScratchcardsShopViewDataPreparedSignal : Signal<List<ShopItemVO>> { }
}
