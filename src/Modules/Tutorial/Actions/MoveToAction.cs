/*
 * Moves a transform to a goal position with an ease-in-out sine tween over the given duration, and
 * reports Finished when the tween completes.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class MoveToAction : ATutorialAction
    {
        private readonly Transform targetTransform;
        private readonly Vector3 goal;
        private readonly float duration;

        public MoveToAction(Transform movingObject, Vector3 moveGoal, float moveDuration)
        {
            targetTransform = movingObject;
            goal = moveGoal;
            duration = moveDuration;
        }

        public override void Perform()
        {
            // DOMove targets the world position, not the local one.
            targetTransform.DOMove(goal, duration)
                .SetEase(Ease.InOutSine)
                .OnComplete(() => Finished(this));
        }
    }
}
