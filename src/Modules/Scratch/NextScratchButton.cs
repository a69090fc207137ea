/*
 * A button that moves on to the next scratch card once the current one has been awarded. The label
 * becomes the localized next text when a card is awarded. It also changes when the reward changes
 * while the player holds cards and either no scratch is set up or the current one is already
 * awarded. A click dispatches NextScratchSignal only when ScratchModel.ScratchAwarded is true.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class NextScratchButton : StrangeBehaviour
	{
		[Inject]
		public ScratchModel ScratchModel { get; set; }
		[Inject]
		public NextScratchSignal NextScratchSignal { get; set; }
		[Inject]
		public IVocabularyService VocabularyService { get; set; }
		[Inject]
		public ScratchcardAwardedSignal ScratchcardAwardedSignal { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[SerializeField]
		private Text label;

		protected override void Start()
		{
			base.Start();
			ScratchModel.CurrentReward.ParametrizedValueChanged += OnRewardChanged;
			ScratchcardAwardedSignal.AddListener( OnScratchcardAwarded );
			UpdateLabel();
		}

		private void OnRewardChanged( NotifiableValue<int?> reward )
		{
			UpdateLabel();
		}

		private void UpdateLabel()
		{
			if ( ShouldUpdateLabel() )
			{
				SetNextLabel();
			}
		}

		private bool ShouldUpdateLabel()
		{
			// True when cards remain and there is either no active scratch or it has already paid
			// out. Example: 2 cards, a reward set and no award yet gives false, so the label is
			// kept.
			return PlayerGamestateModel.PlayerInventoryModel.ScratchCards > 0 && ( ! ScratchModel.HasScratch || ScratchModel.ScratchAwarded );
		}

		private void OnScratchcardAwarded( ScratchcardAwardedSignalVO signalVO )
		{
			// An award switches the label straight away, without the ShouldUpdateLabel check.
			SetNextLabel();
		}

		private void SetNextLabel()
		{
			label.text = VocabularyService.GetIDS( "IDS_NEXT" );
		}

		public void OnClick()
		{
			if ( ScratchModel.ScratchAwarded )
			{
				NextScratchSignal.Dispatch();
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Both subscriptions made in Start are removed here.
			ScratchModel.CurrentReward.ParametrizedValueChanged -= OnRewardChanged;
			ScratchcardAwardedSignal.RemoveListener( OnScratchcardAwarded );
		}
	}
}
