/*
 * Collects the galsaro, gold and special offer shop items into one list, in that order. Each item
 * is converted to a NativeShopItemData holding its id, item, bundle identifier and SKU. The whole
 * list then goes to the native shop service in a single InitPaymentsInfo call.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.App.Services.Item;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class RegisterNativePaymentsCommand : Command
    {
        [Inject]
        public ShopModel ShopModel { get; set; }

        [Inject]
        public INativeShopService nativeShopService { get; set; }

        public override void Execute()
        {
            List<ShopItemVO> packagesToRegister = new List<ShopItemVO>();
            packagesToRegister.AddRange(ShopModel.galsaroShopItemsModel.ShopItems);
            packagesToRegister.AddRange(ShopModel.goldShopItemsModel.ShopItems);
            packagesToRegister.AddRange(ShopModel.specialOfferItemsModel.ShopItems);

            RegisterPayments<ShopItemVO>(packagesToRegister);
        }

        /// <summary>
        /// The constraint to ShopItemVO lets the loop read those four fields. An empty input still
        /// results in a call with an empty list.
        /// </summary>
        private void RegisterPayments<T>(List<T> payments) where T : ShopItemVO
        {
            List<NativeShopItemData> data = new List<NativeShopItemData>();

            foreach (T _item in payments)
            {
                data.Add(new NativeShopItemData(_item.Id, _item.Item, _item.BundleIdentifier, _item.ShopSku));
            }

            nativeShopService.InitPaymentsInfo(data);
        }
    }
}
