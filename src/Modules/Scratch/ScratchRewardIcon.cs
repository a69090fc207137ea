/*
 * Display element for one scratchcard reward. Its write-only properties put the description into
 * both the text label and its outline copy, and the sprite into the icon image.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
    public class ScratchRewardIcon : StrangeBehaviour
    {
        //Ui

        [SerializeField]
        private Text description;

        [SerializeField]
        private Text descriptionOutline;

        [SerializeField]
        private Image icon;


        //Properties

        public string Description
        {
            set
            {
                // Both labels get the same string so the outline always matches the visible text.
                description.text = value;
                descriptionOutline.text = value;
            }
        }

        public Sprite Icon
        {
            set
            {
                icon.sprite = value;
            }
        }
    }
}
