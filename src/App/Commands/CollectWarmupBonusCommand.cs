/*
 * Logs a line and then asks BonusService to claim the warmup bonus; the command does nothing else.
 */
using Assets.Scripts.Billiards.App.Services;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class CollectWarmupBonusCommand : Command
    {
        [Inject]
        public BonusService BonusService { get; set; }

        public override void Execute()
        {
            Debug.Log(" Collect Warmup Bonus Command");
            BonusService.ClaimWarmupBonus();
        }
    }
}
