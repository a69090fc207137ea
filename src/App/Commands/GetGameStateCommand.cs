/*
 * Asks IPlayerService to load the player's game state; the command does nothing else and finishes
 * as soon as that call returns.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Leaderboard;
using Assets.Scripts.Personalization;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class GetGameStateCommand : Command
    {
        [Inject]
        public IPlayerService PlayerService { get; set; }

        public override void Execute()
        {
            PlayerService.LoadGamestate();
        }
    }
}
