/*
 * A button that sends the player to the scratch-card page of the shop when they hold no scratch
 * cards. It follows the inventory's ScratchCards value, and when that value is zero the label
 * switches to the localized buy text in upper case. A click sets the shop state to SCRATCHES
 * before dispatching ShowShopSignal, so the shop opens on that page.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.Modules.Shop;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class GoToShopScratchButton : StrangeBehaviour
	{
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }
		[Inject]
		public ShopStateModel ShopStateModel { get; set; }
		[Inject]
		public ShowShopSignal ShowShopSignal { get; set; }
		[Inject]
		public IVocabularyService VocabularyService { get; set; }

		[SerializeField]
		private Text label;

		protected override void Start()
		{
			base.Start();
			PlayerGamestateModel.PlayerInventoryModel.ScratchCards.ParametrizedValueChanged += OnScratchCountChanged;
			UpdateLabel();
		}

		private void OnScratchCountChanged( NotifiableValue<long> count )
		{
			UpdateLabel();
		}

		private void UpdateLabel()
		{
			// Only the zero case writes the label; for any other count the label keeps whatever
			// text it already has.
			if( PlayerGamestateModel.PlayerInventoryModel.ScratchCards.Value == 0 )
			{
				label.text = VocabularyService.GetIDS( "IDS_BUY" ).ToUpper();
			}
		}

		public void OnClick()
		{
			// The test is <= 0, so a negative count also opens the shop; while cards remain, the
			// click does nothing.
			if( PlayerGamestateModel.PlayerInventoryModel.ScratchCards.Value <= 0 )
			{
				ShopStateModel.SetShopState( ShopType.SCRATCHES );
				ShowShopSignal.Dispatch();
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Removes the handler added in Start, so the inventory value no longer calls into this
			// destroyed object.
			PlayerGamestateModel.PlayerInventoryModel.ScratchCards.ParametrizedValueChanged -= OnScratchCountChanged;
		}
	}
}
