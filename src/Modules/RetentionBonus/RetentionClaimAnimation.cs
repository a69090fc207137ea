/*
 * Plays on-screen feedback when RetentionBonusModel raises Claimed. It dispatches a coin or gold
 * fly-out signal for the matching bonus types, then shakes a container and shows a floating "+
 * count" text that fades out. It subscribes in Start and unsubscribes in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.RetentionBonus
{
	public class RetentionClaimAnimation : StrangeBehaviour
	{
		[Inject] public RetentionBonusModel RetentionBonusModel { get; set; }
		[Inject] public GalsaroBonusAnimationSignal GalsaroBonusAnimationSignal { get; set; }
		[Inject] public GoldBonusAnimationSignal GoldBonusAnimationSignal { get; set; }
		
		[SerializeField] private Image icon;
		[SerializeField] private GameObject containerToShake;
		[SerializeField] private Text text;

		private Canvas canvas;

		protected override void Start()
		{
			base.Start();
			canvas = GetComponentInParent<Canvas>();
			RetentionBonusModel.Claimed += onClaimed;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			RetentionBonusModel.Claimed -= onClaimed;
		}

		private void onClaimed(string arg1, int arg2)
		{
			if (arg1 == "coins")
			{
				AnimateCoins();
				// The displayed amount for coins is ten times the count, so a count of 5 shows "+
				// 50".
				arg2 = 10 * arg2;
			}
			else if (arg1 == "gift_points")
			{
				AnimateGold();
			}
			ShakeAndFadeAnimation(arg2);
		}

		private void AnimateCoins()
		{
			Vector3 screenPos = icon.transform.position;
			// When the canvas has a world camera, the icon's world position is converted to screen
			// coordinates; otherwise the transform position is passed on unchanged.
			if (canvas.worldCamera)
			{
				screenPos = canvas.worldCamera.WorldToScreenPoint(icon.transform.position);
			}

			var signalVO = new BonusAnimationSignalVO(screenPos, 5, 0.5f, false, 0);
			GalsaroBonusAnimationSignal.Dispatch(signalVO);
		}

		private void AnimateGold()
		{
			Vector3 screenPos = icon.transform.position;
			if (canvas.worldCamera)
			{
				screenPos = canvas.worldCamera.WorldToScreenPoint(icon.transform.position);
			}

			var signalVO = new BonusAnimationSignalVO(screenPos, 5, 0.5f, false, 0);
			GoldBonusAnimationSignal.Dispatch(signalVO);
		}

		private void ShakeAndFadeAnimation(int count)
		{
			containerToShake.transform.DOShakePosition(1.0f, 10f, 7, 90, false);

			text.text = "+ " + count;

			// The starting local position is saved so that the final callback can return the text
			// to it after the 80-unit rise over 3.5 s.
			var textPosition = text.transform.localPosition;
			text.transform.DOLocalMoveY(textPosition.y + 80, 3.5f);
			
			Sequence animation = DOTween.Sequence();
			// The text stays enabled only for the 0.5 s fade-in plus 3 s fade-out, which matches
			// the 3.5 s rise.
			animation.AppendCallback(() => text.enabled = true);
			animation.Append(text.DOFade(1, 0.5f));
			animation.Append(text.DOFade(0, 3f));
			animation.AppendCallback(() =>
			{
				text.enabled = false;
				text.transform.localPosition = textPosition;
			});
		}
	}
}
