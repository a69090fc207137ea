/*
 * Decides what happens when the player tries to buy a cue. If their balance in the cue's currency
 * is below the price, a warning is shown. Otherwise the purchase goes ahead, either after a yes/no
 * confirmation or at once, depending on the player's A/B test group. On the confirmation path the
 * command stays retained until a button is pressed, and both buttons release it.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Gamedesire.SGS;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Analytics.Model;
using UnityEngine;

namespace Assets.Billiards.App.Commands.Items
{
	public class CuePurchaseAttemptCommand : Command 
{
	[Inject]
	public ShopCueItemVO cueItemVO { get; set; }

	[Inject]
	public PurchasePlaces PurchasePlaces { get; set; }

	[Inject]
	public ShopModel ShopModel { get; set; }

	[Inject]
	public ModalWindowConstructor ModalWindowConstructor { get; set; }

	[Inject]
	public PlayerGamestateModel PlayerGamestateModel { get; set; }

	[Inject]
	public NoGalsaroWarningSignal NoGalsaroWarningSignal { get; set; }

	[Inject]
	public NoGoldWarningSignal NoGoldWarningSignal { get; set; }

	[Inject]
	public PerformInGamePurchaseSignal PerformInGamePurchaseSignal { get; set; }

		[Inject]
		public ABTestModel ABTestModel { get; set; }

	public override void Execute()
	{
		// The double price is compared against a long balance; a price equal to the balance
		// passes, so only a strictly higher price shows the warning.
		long cashAmount = GetPlayerResourcesInCueCurrency ();
		double priceAmount = cueItemVO.Price;

		if (priceAmount > cashAmount) 
		{
			ShowNoCashWarning ();
		} 
        else if (CheckShowConfirmation())
        {
            ProceedToCuePurchase();
        }
        else 
        {
            OnBuyConfirmed();
        }
	}
		private bool CheckShowConfirmation()
		{
			// Group B skips the confirmation window; every other group value shows it.
			if (ABTestModel.GetGroup (ABTest.buy_cue_confirm_window.ToString ()) == ABTestGroup.B.ToString())
				return false;
			return true;
		}

	private long GetPlayerResourcesInCueCurrency()
	{
		string currency = cueItemVO.Currency;

		// Any currency other than GOLD is treated as Galsaro.
		if (currency == CurrencyType.GOLD)
		{
			return (long) PlayerGamestateModel.PlayerInventoryModel.Gold.Value;
		}
		else 
		{
			// The Galsaro balance is multiplied by 10 before the comparison, so 7 Galsaro counts
			// as 70 against the cue price.
			return PlayerGamestateModel.PlayerInventoryModel.Galsaro.Value * 10L;
		}
	}

	private void ShowNoCashWarning()
	{
		string currency = cueItemVO.Currency;
		// This uses the same currency split as GetPlayerResourcesInCueCurrency, so the warning
		// matches the currency that fell short.
		if (currency == CurrencyType.GOLD)
		{
			NoGoldWarningSignal.Dispatch ();
		} 
		else 
		{
			NoGalsaroWarningSignal.Dispatch ();
		}
	}

	private void ProceedToCuePurchase()
	{
		// Release is passed directly as the no handler, so declining ends the retained command
		// without dispatching anything.
		var noButton = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", Release);
		var yesButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", OnBuyConfirmed);
		var titleElement = new TitleTextDialogWindowElement("IDS_QUESTION_BUY_ITEM");
		var buttonsElement = new AnswerButtonsDialogWindowElement(new GameObject[] { noButton, yesButton });
		ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, null, buttonsElement);

		Retain();
	}

	private void OnBuyConfirmed()
	{
		PerformInGamePurchaseSignal.Dispatch(cueItemVO, PurchasePlaces);
		Release();
	}
}
}
