/*
 * Carries the parameters of a bonus collect animation: start position, item count and duration,
 * plus optional counter settings that default to false and 0.
 */
using Assets.Scripts.Billiards.App.Models.MonetizationLogics;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Signals
{
    public class BonusAnimationSignalVO
    {
        /// <summary>
        /// The only writable field; the rest are fixed at construction.
        /// </summary>
        public Vector2 collectButtonPosition;
        public readonly int bonusItemsCount;
        public readonly float animationTime;
        public readonly bool fakeCounterAnimation;
        public readonly int initialCounterValue;

        public BonusAnimationSignalVO(Vector2 collectButtonPosition, int bonusItemsCount, float animationTime, bool fakeCounterAnimation = false, int initialCounterValue = 0)
        {
            this.collectButtonPosition = collectButtonPosition;
            this.bonusItemsCount = bonusItemsCount;
            this.animationTime = animationTime;
            this.fakeCounterAnimation = fakeCounterAnimation;
            this.initialCounterValue = initialCounterValue;
        }
    }
}
