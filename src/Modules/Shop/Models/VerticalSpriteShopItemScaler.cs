using Assets.Scripts.Billiards.App.Components;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    // Scales a sprite shop item to the width of the bounds of its parent.
    [RequireComponent(typeof(VerticalSpriteShopItemBounder))]
    public class VerticalSpriteShopItemScaler : MonoBehaviour
    {
        private VerticalSpriteShopItemBounder bounder;
        private VerticalSpriteShopItemBounder parentBounder;

        public void Setup()
        {
            bounder = GetComponent<VerticalSpriteShopItemBounder>();
            parentBounder = transform.parent != null ? transform.parent.GetComponent<VerticalSpriteShopItemBounder>() : null;
            Rescale();
        }

        public void Rescale()
        {
            if (parentBounder == null)
            {
                return;
            }

            transform.localScale *= parentBounder.bounds.size.x / bounder.bounds.size.x;
            bounder.UpdateBoundsPosition();
        }
    }
}
