/*
 * Button prefab choices; ButtonFactory loads each one by its exact enum name.
 */
namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public enum ModalButtonOption
    {
        BLUE,
        GREEN,
        RED,
        GO_TO_SHOP
    }
}
