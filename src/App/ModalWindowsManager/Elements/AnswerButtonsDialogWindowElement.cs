/*
 * Dialog element that loads the answer-buttons prefab and fills it with buttons that were built
 * beforehand. The buttons are placed in ForcedOrder and then initialized.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    public class AnswerButtonsDialogWindowElement : BaseDialogWindowElement
    {
        private readonly GameObject[] buttons;

        public AnswerButtonsDialogWindowElement(params GameObject[] buttons)
        {
            this.buttons = buttons;
        }

        protected override string PREFAB
        {
            get { return "Prefabs/Windows/AnswerButtons"; }
        }

        protected override void Setup(GameObject objectToSetup)
        {
            // OrderBy is stable, so buttons with equal ForcedOrder keep their constructor order.
            // SetParent with false keeps each button's local layout instead of its world position.
            // Every button must implement IDialogButtonController.
            foreach (var button in buttons.OrderBy(x => x.GetComponent<IDialogButtonController>().ForcedOrder))
            {
                button.transform.SetParent(objectToSetup.transform, false);
                button.GetComponent<IDialogButtonController>().Initialize();
            }
        }
    }
}
