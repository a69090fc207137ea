/*
 * Makes a tab button act as a selectable tab. A click greys every tab image listed by the nearest
 * parent TabButtonsColorTinter, then paints this button's own image white.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.PowerUps
{
    public class ButtonColorTint : StrangeBehaviour
    {
        private Button button;
        private TabButtonsColorTinter tabButtonColorTinter;

        protected override void Awake()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(OnClick);
            tabButtonColorTinter = GetComponentInParent<TabButtonsColorTinter>();
            // Greys all tabs at startup, so only an explicit selection shows white.
            tabButtonColorTinter.TintColors();
        }

        public void OnClick()
        {
            tabButtonColorTinter.TintColors();
            button.GetComponent<Image>().color = Color.white;
        }
    }
}
