/*
 * Fills in the base no-resources warning with the Galsaro shop destination and its header key. It
 * shares the generic visit-shop question key with the gold warning.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands.Warnings
{
    public class NoGalsaroWarningCommand : NoResourcesWarningCommand
    {
        #region Overrides

        protected override AdditionalButtonOption GetShopButtonAdditionalOption()
        {
            return AdditionalButtonOption.GO_TO_GALSARO_SHOP;
        }

        protected override string GetWarningHeaderText()
        {
            return "IDS_NO_GALSARO_WARNING_HEADER";
        }

        protected override string GetWarningContentText()
        {
            return "IDS_VISIT_SHOP_QUESTION";
        }
        #endregion
    }
}
