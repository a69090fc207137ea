/*
 * Carries the raw games-info string; RootContext routes it to ParseGamesInfoCommand.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Models.Lobby
{
    public class GamesInfoResultSignal : Signal<string> { }
}
