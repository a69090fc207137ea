/*
 * Unity component that passes an interactable flag straight to the Button set in its public field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PracticeHistory
{
    public class PracticeHistoryButton : MonoBehaviour
    {
        public Button Button;

        public void SetInteractable(bool interactable)
        {
            Button.interactable = interactable;
        }
    }
}
