/*
 * Keeps at most one pending timer that will fire LoadDailyBonusSignal when the next daily bonus is
 * due. The timer is stored in the model so the next run of this command can cancel it before
 * deciding whether to schedule another.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
    public class ScheduleDailyBonusCheckCommand : Command
    {
        [Inject]
        public LoadDailyBonusSignal LoadDailyBonusSignal { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        public override void Execute()
        {
            // Runs before the flag check, so even when a bonus is already waiting any older timer
            // is cancelled and none remains.
            KillPreviousTween();
            if (DailyBonusModel.HasBonusToCollect == false)
            {
                ScheduleDailyBonusCheck();
            }
        }

        private void ScheduleDailyBonusCheck()
        {
            // The value from CalculateNextDailyBonus is cast to float and used as the delay in
            // seconds.
            DailyBonusModel.ScheduledDailyBonusCheckTween =
                DOVirtual.DelayedCall((float) DailyBonusModel.CalculateNextDailyBonus(), delegate
                {
                    LoadDailyBonusSignal.Dispatch();
                });
        }

        private void KillPreviousTween()
        {
            if (DailyBonusModel.ScheduledDailyBonusCheckTween != null)
            {
                DailyBonusModel.ScheduledDailyBonusCheckTween.Kill();
                DailyBonusModel.ScheduledDailyBonusCheckTween = null;
            }
        }
    }
}
