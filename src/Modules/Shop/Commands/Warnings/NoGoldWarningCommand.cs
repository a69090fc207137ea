/*
 * Fills in the base no-resources warning with the gold shop destination and its header key. It
 * reuses the same visit-shop question key as the Galsaro warning.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands.Warnings
{
    public class NoGoldWarningCommand : NoResourcesWarningCommand
    {
        #region Overrides

        protected override AdditionalButtonOption GetShopButtonAdditionalOption()
        {
            return AdditionalButtonOption.GO_TO_GOLD_SHOP;
        }

        protected override string GetWarningHeaderText()
        {
            return "IDS_NO_GOLD_WARNING_HEADER";
        }

        protected override string GetWarningContentText()
        {
            return "IDS_VISIT_SHOP_QUESTION";
        }
        #endregion
    }
}
