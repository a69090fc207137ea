/*
 * Shows the player's scratch card count and opens the shop on its scratch-card page from the plus
 * button. The counter starts from the inventory value and then follows
 * ScratchCardsCountChangedSignal, which carries the new count. The plus button sets the shop state
 * to SCRATCHES before dispatching ShowShopSignal.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.App.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchCounterController : StrangeBehaviour
	{
		[SerializeField]
		GameObject ScratchCounterText;

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }
		[Inject]
		public ScratchCardsCountChangedSignal ScratchCardsCountChanged { get; set; }
		[Inject]
		public ShopStateModel ShopStateModel { get; set; }
		[Inject]
		public ShowShopSignal ShowShopSignal { get; set; }

		private CounterValueChanger valueChanger;

		protected override void Start()
		{
			base.Start();
			valueChanger = ScratchCounterText.GetComponent<CounterValueChanger>();
			ScratchCardsCountChanged.AddListener( OnScratchCardsValueChanged );
			// Seeds the display from the inventory, so it shows a count before any count signal
			// arrives.
			valueChanger.SetValue( PlayerGamestateModel.PlayerInventoryModel.ScratchCards.Value );
		}

		protected override void OnDestroy()
		{
			ScratchCardsCountChanged.RemoveListener( OnScratchCardsValueChanged );
			base.OnDestroy();
		}

		private void OnScratchCardsValueChanged( long value )
		{
			valueChanger.SetValue( value );
		}

		public void OnPlusButtonClicked()
		{
			// The shop state is set before the show signal, so the shop opens on the scratch
			// cards.
			ShopStateModel.SetShopState( ShopType.SCRATCHES );
			ShowShopSignal.Dispatch();
		}
	}
}
