/*
 * Matchmaking outcome signals: success carries FindGameSuccessData, while searching and failure
 * carry nothing.
 */
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Signals
{
    public class FindGameSuccessSignal : Signal<FindGameSuccessData> { }

    public class FindGameSearchingSignal : Signal { }

    public class FindGameFailSignal : Signal { }
}
