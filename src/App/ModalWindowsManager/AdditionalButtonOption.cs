/*
 * Extra click behaviours that ModalButtonBehaviour.OnClick applies: skip closing, or open a shop.
 */
namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public enum AdditionalButtonOption
    {
        DISABLE_CLOSE_ON_CLICK,
        GO_TO_GOLD_SHOP,
        GO_TO_GALSARO_SHOP,
        GO_TO_LOBBY_SHOP
    }
}
