/*
 * Dialog buttons expose a sort key and an initialization hook.
 */
namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public interface IDialogButtonController
    {
        int ForcedOrder { get; }
        void Initialize();
    }
}
