/*
 * Requests the opponent's profile by passing the opponent user id from the table connection to the
 * player service. The command neither waits for nor reads the result.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Http;
using Assets.Scripts.Billiards.App.Services.Player;
using Gamedesire.SGS;
using Gamedesire.SGS.Api;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class GetOpponentPlayerProfileCommand : Command
    {

        [Inject]
        public IPlayerService PlayerService { get; set; }
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }


        public override void Execute()
        {
            PlayerService.LoadPlayerProfile(TableConnectionModel.OpponentUserID);
        }
    }
}
