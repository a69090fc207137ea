/*
 * Supplies the scratchcard shop's items and its own prepared-data signal to the generic prepare
 * command, whose Execute fetches the list and dispatches it to listeners on
 * ScratchcardsShopViewDataPreparedSignal.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    public class PrepareScratchcardsShopViewDataCommand : PrepareShopViewDataCommand<ShopItemVO>
    {
        #region Injections

        [Inject]
        public ShopModel shopModel { get; set; }

        [Inject]
        public ScratchcardsShopViewDataPreparedSignal dataPreparedSignal { get; set; }
        #endregion

        protected override Signal<List<ShopItemVO>> DataPreparedSignal
        {
            get { return dataPreparedSignal; }
        }

        protected override List<ShopItemVO> GetShopData()
        {
            // The items come from the scratchcards model sorted by price, with the flag passed as
            // true, and are not filtered here.
            return shopModel.scratchcardsShopItemsModel.PriceSortedShopItems(true);
        }
    }
}
