/*
 * Only forwards to BonusService.ClaimMobileMigrationReward; the command holds no logic of its own.
 */
using Assets.Scripts.Billiards.App.Services;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class CollectConversionAwardBonusCommand : Command
    {
        [Inject]
        public BonusService BonusService { get; set; }

        public override void Execute()
        {
            BonusService.ClaimMobileMigrationReward();
        }
    }
}
