/*
 * A Strange command that, when executed, asks the injected BonusService to request the retention
 * bonus.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Services;

namespace Assets.Scripts.Billiards.Modules.RetentionBonus
{
    public class GetRetentionBonusCommand : Command
    {
        [Inject]
        public BonusService BonusService { get; set; }

        public override void Execute()
        {
            BonusService.GetRetentionBonus();
        }
    }
}
