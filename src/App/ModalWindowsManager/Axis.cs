/*
 * Two orientations, HORIZONTAL and VERTICAL, with values 0 and 1.
 */
namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public enum Axis
    {
        HORIZONTAL,
        VERTICAL
    }
}
