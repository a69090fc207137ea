/*
 * Picks the retention bonus icon sprite each frame from the model. A timer sprite is used while
 * the bonus is not claimable; otherwise the sprite is chosen by NextBonusType, and any unlisted
 * type falls back to GalsaRoSprite. A change of sprite plays a sequence that shrinks the icon,
 * swaps the sprite, and bounces the icon back, and the sequence also sets the icon's anchored y to
 * 42, or 50 for the timer.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.RetentionBonus
{
	public class RetentionBonusIcon : StrangeBehaviour
	{
		private Image image;

		[SerializeField] private Sprite TimerSprite;
		[SerializeField] private Sprite GalsaRoSprite;
		[SerializeField] private Sprite GoldSprite;
		[SerializeField] private Sprite ScratchSprite;
		[SerializeField] private Sprite TricksSprite;


		private Sprite currentSprite;
		
		[Inject] public RetentionBonusModel RetentionBonusModel { get; set; }


		protected override void Start()
		{
			base.Start();
			image = GetComponent<Image>();
			// Seeded from the inspector sprite, so if that already matches the first target, no
			// swap animation plays.
			currentSprite = image.sprite;
		}

		protected void Update()
		{
			float elevationHeight = 42;
			
			if (RetentionBonusModel.CanClaim)
			{
				if (RetentionBonusModel.NextBonusType == "gift_points")
				{
					SetIcon(GoldSprite, elevationHeight);
				}
				else if (RetentionBonusModel.NextBonusType == "scratch_cards")
				{
					SetIcon(ScratchSprite, elevationHeight);
				}
				else if (RetentionBonusModel.NextBonusType == "tricks")
				{
					SetIcon(TricksSprite, elevationHeight);
				}
				else
				{
					SetIcon(GalsaRoSprite, elevationHeight);
				}
			}
			else
			{
				SetIcon(TimerSprite, elevationHeight + 8);
			}
		}

		private void SetIcon(Sprite destinationSprite, float yOffset)
		{
			if (currentSprite != destinationSprite)
			{
				Sequence animation = DOTween.Sequence();
				animation.Append(image.transform.DOScale(0, 0.2f).SetEase(Ease.InCubic));
				animation.AppendCallback(() =>
				{
					var rect = image.GetComponent<RectTransform>();
					
					image.sprite = destinationSprite;
					rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, yOffset);
				});
				animation.Append(image.transform.DOScale(1, 0.4f).SetEase(Ease.OutBounce));

				// Updated at once rather than in the swap callback, so the following frames don't
				// start more sequences for the same change.
				currentSprite = destinationSprite;
			}
		}
		
	}
}
