/*
 * Forwards the raw games info message string unchanged to GamesInfoResultSignal listeners, leaving
 * all parsing to them.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Common.Services.Communication;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Models.Lobby;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class OnLoadGamesInfoMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public GamesInfoResultSignal GamesInfoResultSignal { get; set; }

        public override void Execute()
        {
            GamesInfoResultSignal.Dispatch(MessageParams);
        }
    }
}
