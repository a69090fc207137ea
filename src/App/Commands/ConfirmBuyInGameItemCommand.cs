/*
 * Confirms an in-game purchase paid in gold or galsaro. It looks up the shop item by id and
 * compares the player's balance in that item's currency with its price. If the balance is short it
 * dispatches the matching warning; otherwise it opens a yes/no modal, where Yes dispatches
 * PerformInGamePurchaseSignal with the item and the purchase place. The command retains itself so
 * it stays alive while the modal is open, and either button releases it.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ConfirmBuyInGameItemCommand : Command
    {
        ShopItemBaseVO shopItem;

        [Inject]
        public string ItemId { get; set; }

        [Inject]
        public PurchasePlaces PurchasePlace { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        [Inject]
        public ShopModel ShopModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public NoGalsaroWarningSignal NoGalsaroWarningSignal { get; set; }

        [Inject]
        public NoGoldWarningSignal NoGoldWarningSignal { get; set; }

        [Inject]
        public PerformInGamePurchaseSignal PerformInGamePurchaseSignal { get; set; }

        public override void Execute()
        {
            shopItem = ShopModel.GetShopItemByPurchaseId(ItemId);
            PlayerInventoryModel pim = PlayerGamestateModel.PlayerInventoryModel;
            // Example: a GOLD item priced 500 with 300 gold in the inventory fails the check and
            // dispatches NoGoldWarningSignal. With exactly 500 gold it passes, because only a
            // strictly smaller balance is refused.
            NotifiableValue<long> currentValue = shopItem.Currency == CurrencyType.GALSARO ? pim.Galsaro : pim.Gold;
            if (currentValue < shopItem.Price)
            {
                if (shopItem.Currency == CurrencyType.GOLD)
                {
                    NoGoldWarningSignal.Dispatch();
                }
                else
                {
                    NoGalsaroWarningSignal.Dispatch();
                }
            }
            else
            {
                ShowBuyConfirmation();
            }
            Retain();
        }

        void ShowBuyConfirmation()
        {
            // No releases the command directly; Yes releases it only after dispatching the
            // purchase.
            GameObject no = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", Release);
            GameObject yes = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", BuyItemAction);
            var title = new TitleTextDialogWindowElement("IDS_QUESTION_BUY_ITEM");
            var answers = new AnswerButtonsDialogWindowElement(new[] { no, yes });
            ModalWindowConstructor.CreateModalWindow(WindowManager.Window.MODAL, title, null, answers);
        }

        void BuyItemAction()
        {
            PerformInGamePurchaseSignal.Dispatch(shopItem, PurchasePlace);
            Release();
        }
    }
}
