/*
 * Marks the default tab by painting its Image white in Start, which Unity runs after the Awake in
 * which ButtonColorTint greys the tabs.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.PowerUps
{
    public class InitialButtonSelection : StrangeBehaviour
    {
        protected override void Start()
        {
            base.Start();
            GetComponent<Image>().color = Color.white;
        }
    }
}
