/*
 * Positions an object horizontally inside its parent, using the bounds reported by the
 * VerticalSpriteShopItemBounder on each of the two objects. Setup caches this object's bounder
 * once, then BindToParent subscribes to the parent bounder's Resized event and repositions at
 * once. Every later parent resize repositions again. It runs in edit mode too, and OnValidate
 * re-applies the position after inspector edits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Components
{
    [RequireComponent(typeof(VerticalSpriteShopItemBounder))]
    [ExecuteInEditMode()]
    public class VerticalSpriteShopItemAnchorer : MonoBehaviour
    {
        /// <summary>
        /// 0 puts the reference point at the parent's left bound and 1 at its right bound; pivot
        /// picks which point across the object's own width lands there.
        /// </summary>
        [Range(0, 1)]
        [SerializeField]
        private float anchor;
        [Range(0, 1)]
        [SerializeField]
        private float pivot;

        VerticalSpriteShopItemBounder bounder;
        VerticalSpriteShopItemBounder parentBounder;

        private bool isSetup = false;

        void Start ()
        {
            Setup();
        }

        private void Setup()
        {
            if (isSetup)
                return;
            
            this.bounder = this.GetComponent<VerticalSpriteShopItemBounder>();

            this.BindToParent();

            this.isSetup = true;
        }

        public void BindToParent()
        {
            if (this.transform.parent != null)
            {
                this.parentBounder = this.transform.parent.gameObject.GetComponent<VerticalSpriteShopItemBounder>();
                // Unsubscribing first keeps repeated BindToParent calls from stacking handlers on
                // the same parent.
                this.parentBounder.Resized -= this.Reanchor;
                this.parentBounder.Resized += this.Reanchor;
                this.Reanchor();
            }
        }

        void Reanchor()
        {
            if(this.HasBounders() == false)
                return;
            
            // Example: with parent min.x 0 and width 10, anchor 0.5, own width 2 and pivot 0,
            // anchorPosition is 0+5+1 = 6, which puts the left edge on the midpoint if the bounds
            // are centred on the transform. Pivot 1 moves the result to 4, which puts the right
            // edge there instead.
            var pivotOffset = this.pivot * this.bounder.bounds.size.x;
            var anchorPosition = this.parentBounder.bounds.min.x + this.anchor * this.parentBounder.bounds.size.x + this.bounder.bounds.extents.x;
            this.transform.position = new Vector3(anchorPosition - pivotOffset, this.transform.position.y, this.transform.position.z);

            // Moves this object's bounds to match, so later reads of them agree with the new
            // position.
            this.bounder.UpdateBoundsPosition();
        }

        private bool HasBounders()
        {
            return this.bounder != null && this.parentBounder != null;
        }

        /// <summary>
        /// Before Setup has cached the bounders, HasBounders makes this a no-op.
        /// </summary>
        void OnValidate(){
            this.Reanchor();
        }

        void OnDestroy()
        {
            if(this.parentBounder != null)
            {
                this.parentBounder.Resized -= this.Reanchor;
            }
        }
    }
}
