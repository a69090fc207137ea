/*
 * Shows the player's scratch-card count in a shop counter. At injection it sets the current
 * inventory value immediately, then updates it on each count-changed signal until destruction
 * removes the listener.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
	public class ScratchCardsShopBarItemsCounter : ShopBarItemsCounter
	{

		[Inject]
		public ScratchCardsCountChangedSignal ScratchCardsCountChangedSignal { get; set; }

		[PostConstruct]
		public override void Init()
		{
			base.Init();

			// base.Init must run first, because it fetches the value changer this call uses.
			SetValueText(PlayerGamestateModel.PlayerInventoryModel.ScratchCards.Value, true);

			ScratchCardsCountChangedSignal.AddListener(OnScratchCardsCountChanged);
		}

		protected override void OnDestroy()
		{
			ScratchCardsCountChangedSignal.RemoveListener(OnScratchCardsCountChanged);

			base.OnDestroy();
		}

		private void OnScratchCardsCountChanged(long value)
		{
			SetValueText(value);
		}
	}
}
