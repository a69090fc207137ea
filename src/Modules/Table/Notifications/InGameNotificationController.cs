/*
 * Gives each visible notification button a background sprite so the visible buttons form one
 * stack: the first gets the top gradient, the last the bottom gradient, and any between them get
 * the middle box. ChangeBackgroundInButton asks GetActiveButtons for the buttons that are visible
 * at that moment, then sets the sprite on each one's Image component. It reads visibility only
 * when called, so it needs calling again after buttons are shown or hidden.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    using System.Collections.Generic;
    using Common.Helpers;
    using Preloader;
    using UnityEngine;
    using UnityEngine.UI;

    public class InGameNotificationController : StrangeBehaviour
    {
        [Inject]
        public BilliardsAssetManager BilliardsAssetManager { get; set; }

        public TimedButton ContinueButton;
        public TimedButton PassButton;
        public TimedButton RepeatButton;
        public TimedButton NominateButton;

        public void ChangeBackgroundInButton()
        {
            // Sprites are looked up by name from the injected asset manager on every call, so
            // injection must be complete before this runs.
            var topBackground = BilliardsAssetManager.GetByName<Sprite>("gradient_0");
            var middleBackground = BilliardsAssetManager.GetByName<Sprite>("gradient_box");
            var bottomBackground = BilliardsAssetManager.GetByName<Sprite>("gradient_1");

            List<TimedButton> buttonsList = GetActiveButtons();

            // A single visible button gets the middle box alone; with no visible buttons, no
            // branch runs and no sprite changes.
            if (buttonsList.Count == 1)
            {
                buttonsList[0].gameObject.GetComponent<Image>().sprite = middleBackground;
            }
            else if (buttonsList.Count == 2)
            {
                buttonsList[0].gameObject.GetComponent<Image>().sprite = topBackground;
                buttonsList[1].gameObject.GetComponent<Image>().sprite = bottomBackground;
            }
            else if (buttonsList.Count > 2)
            {
                // For example, with three visible buttons, index 0 gets the top sprite, index 2
                // gets the bottom sprite, and the loop sets only index 1 to the middle box.
                buttonsList[0].gameObject.GetComponent<Image>().sprite = topBackground;
                buttonsList[buttonsList.Count - 1].gameObject.GetComponent<Image>().sprite = bottomBackground;
                for (int i = 1; i < buttonsList.Count - 1; i++)
                {
                    buttonsList[i].gameObject.GetComponent<Image>().sprite = middleBackground;
                }
            }
        }

        private List<TimedButton> GetActiveButtons()
        {
            var result = new List<TimedButton>();

            // activeSelf reads only each button's own flag, so a button under an inactive parent
            // still counts. The order of these checks sets the top-to-bottom order used when
            // sprites are assigned.
            if (ContinueButton.gameObject.activeSelf)
            {
                result.Add(ContinueButton);
            }

            if (PassButton.gameObject.activeSelf)
            {
                result.Add(PassButton);
            }

            if (RepeatButton.gameObject.activeSelf)
            {
                result.Add(RepeatButton);
            }

            if (NominateButton.gameObject.activeSelf)
            {
                result.Add(NominateButton);
            }


            return result;
        }
    }
}
