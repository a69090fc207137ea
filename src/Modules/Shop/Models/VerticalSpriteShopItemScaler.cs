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
        // the scale before the first call: a repeated call gives the same scale
        private Vector3? unscaled;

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

            unscaled = unscaled ?? transform.localScale;
            transform.localScale = unscaled.Value * (parentBounder.bounds.size.x / bounder.bounds.size.x);
            bounder.UpdateBoundsPosition();
        }
    }
}
