/*
 * Signals for the window system and nearby UI. ShowWindowSignal carries the description of the
 * window to open, and the close commands dispatch AllWindowClosedSignal once no window remains.
 * The others cover back-button actions, logout, maintenance with its JSON data and a callback,
 * camera activator and multitouch toggles, shop navigation, confirming an in-game item purchase at
 * a purchase place, and level and shop-counter state updates.
 */
using System;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.Modules.Shop;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    public class ShowWindowSignal : Signal<WindowContentVO> { }
    public class CloseTopWindowSignal : Signal { }
    public class AllWindowClosedSignal : Signal { }
    public class BackButtonPressedSignal : Signal { }
    public class LobbyBackButtonActionSignal : Signal { }
    public class ShopBackButtonActionSignal : Signal { }
    public class LogoutRequestedSignal : Signal { }
    public class ShowMaintenanceSignal : Signal<JSON, Action> { }
    public class CameraActivatorChangeValueSignal : Signal<bool> { }
    public class DisableMultitouchSignal : Signal { }
    public class EnableMultitouchSignal : Signal { }
    public class CloseShopSignal : Signal { }
    public class ShopBarBackSignal : Signal { }
    public class ShopSelectedFromTopbarSignal : Signal<ShopType> { }
    public class ConfirmBuyInGameItemSignal : Signal<string, PurchasePlaces> { }
    public class UpdateLevelStateSignal : Signal<bool> { }
    public class UpdateShopCountersStateSignal : Signal<bool> { }
}
