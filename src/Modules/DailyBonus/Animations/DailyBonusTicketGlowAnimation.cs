/*
 * Spins a daily bonus ticket's shine image endlessly, but only for the active day, and needs a
 * DailyBonusTicketController on the same object. Its tweens are tagged with this component. Each
 * Setup call therefore kills any earlier spin first, and OnDestroy stops the spin before the
 * object goes.
 */
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Animations
{
    public class DailyBonusTicketGlowAnimation : StrangeBehaviour
    {
        private const float ROTATION_DURATION = 10f;

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        public void Setup(int day)
        {
            DOTween.Kill(this);
            if (day == DailyBonusModel.ActiveDay)
            {
                GetComponent<DailyBonusTicketController>().Shine.transform
                    .DORotate(new Vector3(0, 0, -360), ROTATION_DURATION, RotateMode.WorldAxisAdd)
                    .SetEase(Ease.Linear).SetLoops(-1).SetTarget(this);
            }
        }

        protected override void OnDestroy()
        {
            DOTween.Kill(this);
            base.OnDestroy();
        }
    }
}
