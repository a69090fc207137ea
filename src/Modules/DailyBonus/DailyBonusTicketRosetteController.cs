/*
 * Shows a rosette on a ticket only when that ticket is the active day and the active day's type is
 * NORMAL. Setup resets the rosette to zero scale and full alpha. The rosette grows on the normal
 * reward signal and fades on the hide signal. Returning it to the pool kills its tweens and
 * removes both listeners.
 */
using System;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	/// <summary>
	/// Controls normal ticket rosette
	/// </summary>
	public class DailyBonusTicketRosetteController : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField]
		private GameObject rosette;

		
		[Inject]
		public PlayNormalDailyBonusRewardSignal PlayNormalDailyBonusRewardSignal { get; set; }
		
		[Inject]
		public HideDailyBonusTicketsSignal HideDailyBonusTicketsSignal { get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }
			
			
		public void StartAfterPool(){}


		public void Setup(int day)
		{
			// The type is read for the active day, not for day. Together with isActiveDay, this
			// means only the active ticket on a NORMAL day qualifies.
			bool isNormalDay = DailyBonusModel.DailyBonusDays[DailyBonusModel.ActiveDay].Type == DailyBonusDayType.NORMAL;
			bool isActiveDay = DailyBonusModel.ActiveDay == day;
			
			// The reset runs on every Setup, so a pooled rosette starts at scale 0 and alpha 1
			// even if a previous use left it grown or faded.
			ResetRosette();
			if (isActiveDay && isNormalDay)
			{
				PlayNormalDailyBonusRewardSignal.AddListener(PlayGrowAnimation);
				HideDailyBonusTicketsSignal.AddListener(HideRosette);
				rosette.SetActive(true);
			}
			else
			{
				// Listeners are added only in the branch above, so the rosettes of other days
				// never react to either signal.
				rosette.SetActive(false);
			}
		}


		public void OnReturnToPool()
		{
			// All grow and fade tweens use SetTarget(this), so this call stops any that are still
			// running.
			DOTween.Kill(this);
			HideDailyBonusTicketsSignal.RemoveListener(HideRosette);
			PlayNormalDailyBonusRewardSignal.RemoveListener(PlayGrowAnimation);
		}


		private void PlayGrowAnimation()
		{
			// Scales x and y from 0 to 1 over 0.6 s with an OutBack overshoot. Z keeps its current
			// value, which ResetRosette set to 0.
			rosette.transform.DOScale(new Vector3(1,1,rosette.transform.localScale.z), .6f).SetEase(Ease.OutBack).SetTarget(this);
		}


		private void HideRosette()
		{
			SpriteRenderer[] spriteRenderers = rosette.GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer spriteRenderer in spriteRenderers)
			{
				spriteRenderer.DOFade(0, .5f).SetTarget(this);
			}
		}


		private void ResetRosette()
		{
			rosette.transform.localScale = new Vector3(0,0,0);

			SpriteRenderer[] spriteRenderers = rosette.GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer spriteRenderer in spriteRenderers)
			{
				Color color = spriteRenderer.color;
				color.a = 1;
				spriteRenderer.color = color;
			}
		}
	}
}
