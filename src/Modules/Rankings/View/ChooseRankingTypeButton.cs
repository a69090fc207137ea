/*
 * A toggle that selects a ranking period. It stays disabled until the first RankingsReadySignal,
 * then dispatches ShowRankingTypeSignal with its serialized rankingType whenever it is switched
 * on. Switching it off sends nothing.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
	public class ChooseRankingTypeButton : StrangeBehaviour
	{
		[SerializeField]
		private RankingTypes rankingType;

		private Toggle toggle;

		[Inject]
		public RankingsReadySignal RankingsReadySignal { get; set;}

		[Inject]
		public ShowRankingTypeSignal ShowRankingTypeSignal { get; set;}

		[Inject]
		public RankingShownSignal RankingShownSignal { get; set;}

		protected override void Start()
		{
			base.Start();

			toggle = GetComponent<Toggle>();
			toggle.enabled = false;

			toggle.onValueChanged.AddListener(OnValueChanged);

			// With AddOnce, the listener drops itself after the first dispatch.
			RankingsReadySignal.AddOnce(OnRankingsReady);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// The null checks cover objects destroyed before Start ran.
			if(toggle != null)
			{
				toggle.onValueChanged.RemoveListener(OnValueChanged);
			}

			if(RankingsReadySignal != null)
			{
				RankingsReadySignal.RemoveListener(OnRankingsReady);
			}
		}

		public void OnRankingsReady()
		{
			toggle.enabled = true;
		}

		public void OnValueChanged(bool value)
		{
			if(value == true)
			{
				ShowRankingTypeSignal.Dispatch(rankingType);
			}
		}
	}
}
