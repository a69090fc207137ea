/*
 * Offers the player one shop pack when they lack galsaro, or opens the galsaro shop when no pack
 * is large enough. Execute picks the pack through GetFirstBiggerOffer, then either builds a modal
 * with a decline button and a price button or switches the shop state and dispatches
 * ShowShopSignal. ShowWindow stores the chosen pack in the bestOffer field so that OnItemBuy can
 * pay for it when the price button's callback fires later.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Analytics;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Tutorial.Models;
using Assets.Scripts.Billiards.Modules.Balance;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Extensions;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using EventSystem = Assets.Scripts.Billiards.App.Analytics.EventSystem;

namespace Assets.Scripts.Billiards.Modules.QuickOffer
{
	public class ShowQuickGalsaroOfferCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		/// A pack must hold more than this many times the shortfall to be offered.
		/// </summary>
		private const int MultiplicationBound = 10;

		private ShopItemVO bestOffer;

		[Inject]
		public ShopModel ShopModel { get; set; }

		[Inject]
		public NotEnoughResourcesVO RequiredGalsaro { get; set; }

		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }

		[Inject]
		public IVocabularyService VocabularyService { get; set; }

		[Inject]
		public StartPaymentSignal startPaymentSignal { get; set; }

		[Inject]
		public ShopStateModel ShopStateModel { get; set; }

		[Inject]
		public ShowShopSignal ShowShopSignal { get; set; }

		public override void Execute()
		{
			ShopItemVO offer = GetFirstBiggerOffer();
			if(offer != null)
			{
				ShowWindow(offer);
			}
			else
			{
				GoToShop();
			}
		}

		private ShopItemVO GetFirstBiggerOffer()
		{
			List<ShopItemVO> shopItems = ShopModel.galsaroShopItemsModel.PriceSortedShopItems(true);

			int boundHelper = MultiplicationBound;
			// The shortfall: required 500 and owned 450 give 50, so only packs above 500 qualify.
			// If the owned amount already meets the requirement, the threshold is zero or
			// negative.
			int difference = RequiredGalsaro.requiredValue - RequiredGalsaro.ownedValue;
			ShopItemVO bestOffer = null;
			foreach(ShopItemVO item in shopItems)
			{
				if(item.Quantity > difference * boundHelper)
				{
					// The smallest qualifying quantity is tracked directly, so the result does not
					// depend on the list's price order. With packs of 300, 600 and 1200 and a
					// threshold of 500, the 600 pack wins. On a tie, the earlier item is kept.
					if(bestOffer == null || item.Quantity < bestOffer.Quantity)
					{
						bestOffer = item;
					}
				}
			}

			return bestOffer;
		}

		private void GoToShop()
		{
			ShopStateModel.SetShopState(ShopType.GALSARO);
			ShowShopSignal.Dispatch();
		}

		private void ShowWindow(ShopItemVO offer)
		{
			bestOffer = offer;
			string subtitle = string.Format(VocabularyService.GetIDS("IDS_BUY_GALSARO_TO_PLAY"), GalsaroHelpers.NumberWithFormat((int)bestOffer.Quantity));
			// Declining only releases the command; nothing is bought.
			GameObject declineOfferButton = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO_THANKS", Release);
			GameObject buyOfferButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, bestOffer.DisplayPrice, OnItemBuy);

			TitleTextDialogWindowElement titleTextElement = new TitleTextDialogWindowElement(subtitle);
			BestOfferImageDialogWindowElement imageElement = new BestOfferImageDialogWindowElement(offer);
			AnswerButtonsDialogWindowElement buttonsElement = new AnswerButtonsDialogWindowElement(declineOfferButton, buyOfferButton);

			ModalWindowConstructor.CreateModalWindow(App.WindowManager.Window.MODAL, titleTextElement, imageElement, buttonsElement);
		}

		/// <summary>
		/// From dialogue
		/// </summary>
		private void OnItemBuy()
		{
			// Pays for the pack stored by ShowWindow, tagged with the quick-offer purchase place,
			// then releases the command.
			startPaymentSignal.Dispatch(bestOffer, PurchasePlaces.Quick_Offer);

			Release();
		}

		private void OnGoToShop()
		{
			Release();
		}
	}
}
