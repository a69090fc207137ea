/*
 * Sets every image in an Inspector-assigned list to one fixed grey whenever TintColors is called.
 */
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.PowerUps
{
    public class TabButtonsColorTinter : StrangeBehaviour
    {
        [SerializeField]
        private List<Image> tabButtonsImages = new List<Image>();

        public void TintColors()
        {
            foreach (var image in tabButtonsImages)
            {
                // The three-argument Color sets alpha to 1, so this replaces any earlier color or
                // transparency rather than darkening it.
                image.color = new Color(0.75f, 0.75f, 0.75f);
            }
        }
    }
}
