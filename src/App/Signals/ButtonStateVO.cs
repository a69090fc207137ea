/*
 * Carries one flag telling whether a button should accept input.
 */
namespace Assets.Scripts.Billiards.App.Signals
{
    public class ButtonStateVO
    {
        public bool interactable;
    }
}
