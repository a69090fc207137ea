/*
 * Rotates the object's z angle back and forth between two serialized angles without end, starting
 * at the first. Each finished tween starts the next with its ends swapped. Tweens are targeted at
 * this component so OnDestroy can kill them.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
	public class TutorialSwipingHand : MonoBehaviour
	{
		[SerializeField]
		private float swipeAngleFrom;
		[SerializeField]
		private float swipeAngleTo;
		[SerializeField]
		private float speed;

		private void Start()
		{
			SetAngle(swipeAngleFrom);
			SwipeBetween(swipeAngleFrom, swipeAngleTo);
		}

		private void SetAngle(float angle)
		{
			var newRotation = transform.rotation.eulerAngles;
			newRotation.z = angle;

			transform.rotation = Quaternion.Euler(newRotation);
		}

		private void SwipeBetween(float begin, float end)
		{
			var rotation = transform.rotation.eulerAngles;
			rotation.z = end;

			var time = GetAnimationTime(begin, end);

			transform.DORotate(rotation, time).SetTarget(this).SetEase(Ease.InOutQuad).OnComplete(() =>
			{
				SwipeBetween(end, begin);
			});
		}

		private float GetAnimationTime(float from, float to)
		{
			// Duration is angle span divided by speed, so 0 to 90 at speed 45 takes 2 seconds per
			// swipe.
			return Mathf.Abs((to-from) / speed);
		}

		private void OnDestroy()
		{
			DOTween.Kill(this);
		}
	}
}
