/*
 * Starts a real-money payment by passing the injected item and purchase place to PaymentService.
 * The command does no other work and is not retained, so it ends when MakePayment returns.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.Services;
using Assets.Scripts.Billiards.App.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    public class StartPaymentCommand : Command
    {
        #region Injections

        [Inject]
        public ShopItemBaseVO Item { get; set; }

        [Inject]
        public PurchasePlaces PurchasePlace { get; set; }

        [Inject]
        public PaymentService PaymentService { get; set; }

		[Inject]
		public AppsFlyerService AppsFlyerService {get;set;}
        #endregion

        #region Command

        public override void Execute()
        {
#pragma warning disable 612, 618, 672
            PaymentService.MakePayment(Item as ShopItemVO, PurchasePlace);
#pragma warning restore 612, 618, 672
        }
        #endregion
    }
}
