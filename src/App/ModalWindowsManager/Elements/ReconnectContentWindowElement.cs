/*
 * Dialog element that only instantiates the reconnect element prefab, keeping the base class's
 * empty setup.
 */
namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    public class ReconnectContentWindowElement : BaseDialogWindowElement
    {
        protected override string PREFAB
        {
            get { return "Prefabs/Windows/ReconnectElement"; }
        }
    }
}
