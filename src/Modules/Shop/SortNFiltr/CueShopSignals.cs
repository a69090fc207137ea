/*
 * Three cue shop signals. Only CueShopViewDataPreparedSignal carries data: a list of
 * ShopCueItemVO, which every listener shares by reference.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
	public class CueShopViewDataRequestedSignal : Signal { }
	public class CueShopViewDataPreparedSignal : Signal<List<ShopCueItemVO>> { }
	public class FiltersClearSignal : Signal { }
}
