/*
 * A button that starts an automatic scratch of the current card. Its label is set to the localized
 * scratch text when a card can be scratched and has not yet been awarded. The label is refreshed
 * whenever the card count or the current reward changes. A click under the same condition
 * dispatches AutoscratchSignal, which each ScratchController answers by fading out its unscratched
 * field.
 */
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchButton : StrangeBehaviour
	{
		[Inject]
		public AutoscratchSignal AutosratchSignal { get; set; }
		[Inject]
		public IVocabularyService VocabularyService { get; set; }
		[Inject]
		public ScratchModel ScratchModel { get; set; }
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[SerializeField]
		private Text label;

		protected override void Start()
		{
			base.Start();
			PlayerGamestateModel.PlayerInventoryModel.ScratchCards.ValueChanged += UpdateLabel;
			ScratchModel.CurrentReward.ParametrizedValueChanged += OnRewardChanged;
			UpdateLabel();
		}

		public void OnClick()
		{
			// Same condition as UpdateLabel: a reward is set, at least one card is held, and no
			// award has been made yet.
			if ( ScratchModel.CanScratch && ! ScratchModel.ScratchAwarded)
			{
				AutosratchSignal.Dispatch();
			}
		}

		private void OnRewardChanged( NotifiableValue<int?> reward )
		{
			UpdateLabel();
		}

		private void UpdateLabel()
		{
			// Otherwise the label keeps its current text.
			if ( ScratchModel.CanScratch && ! ScratchModel.ScratchAwarded )
			{
				label.text = VocabularyService.GetIDS( "IDS_SCRATCH" );
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			PlayerGamestateModel.PlayerInventoryModel.ScratchCards.ValueChanged -= UpdateLabel;
			ScratchModel.CurrentReward.ParametrizedValueChanged -= OnRewardChanged;
		}
	}
}
