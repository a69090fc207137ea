/*
 * Starts a daily-bonus load through the player service; the command itself does nothing else.
 */
using Assets.Scripts.Billiards.App.Services.Player;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
    public class LoadDailyBonusCommand : Command
    {
        [Inject]
        public IPlayerService PlayerService { get; set; }

        public override void Execute()
        {
            PlayerService.LoadDailyBonus();
        }
    }
}
