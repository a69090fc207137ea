/*
 * StrangeIoC signals that announce parsed features and shop items, a gamestate string result, and
 * a table reconnect request carrying ReconnectToTableVO.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public class FeaturesParsedSignal : Signal { }
    public class GameStateResultSignal : Signal<string> { }
    public class ShopItemsParsedSignal : Signal { }
    public class TryReconnectToTableSignal : Signal<ReconnectToTableVO> { }
}
