/*
 * Shows or hides a set of exclamation-mark images as the retention bonus becomes claimable or
 * stops being claimable, checked every frame. The nullable shown flag makes the first frame always
 * run Show or Hide, and later frames act only on a change.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.RetentionBonus
{
	public class RetentionBonusExclamationMarkers : StrangeBehaviour
	{
		[Inject] public RetentionBonusModel RetentionBonusModel { get; set; }
		
		[SerializeField] private Image[] exclamationMarks;

		private bool? shown = null;

		protected override void Start()
		{
			base.Start();
		}

		void Update()
		{
			if (RetentionBonusModel.CanClaim)
			{
				if (shown == null || !shown.Value)
				{
					Show();
					shown = true;
				}
			}
			else
			{
				if (shown == null || shown.Value)
				{
					Hide();
					shown = false;
				}
			}
		}

		void Show()
		{
			for (int i = 0; i < exclamationMarks.Length; i++)
			{
				var image = exclamationMarks[i];
				
				Sequence animation = DOTween.Sequence().SetTarget(image);
				animation.Append(image.transform.DOScale(1.0f, 0.5f).SetEase(Ease.OutBounce).SetDelay(i*0.1f));
				animation.AppendInterval(0.5f);
				// Each mark starts 0.1 s after the previous one, bounces to full size, and is then
				// punched for 50000 loops. Hide stops this through the image target.
				animation.Append(image.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 2f, 3).SetLoops(50000));
			}
		}

		void Hide()
		{
			for (int i = 0; i < exclamationMarks.Length; i++)
			{
				var image = exclamationMarks[i];
				image.DOKill();
				
				image.transform.DOScale(0.0f, 0.2f).SetEase(Ease.InCubic).SetDelay(i*0.1f);
			}
		}
	}
}
