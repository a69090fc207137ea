/*
 * At start, moves the ScrollRect to normalized position (1,1), its top-right end, so a vertical
 * list opens scrolled to the top.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsScrollList : StrangeBehaviour
    {
        protected override void Start()
        {
            base.Start();
            GetComponent<ScrollRect>().normalizedPosition = new Vector2(1, 1);
        }
    }
}
