/*
 * Stretches a three-sprite bar to a given width: the two end sprites keep their size, the middle
 * sprite is scaled along x to fill the rest, and the right end moves to the middle's far edge.
 * Awake starts from the middle renderer's current width.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class Scale3Component : MonoBehaviour
    {
        [SerializeField]
        SpriteRenderer LeftEnd;
        [SerializeField]
        SpriteRenderer RightEnd;
        [SerializeField]
        SpriteRenderer Middle;

        private float width;

        public void Awake()
        {
            Width = Middle.bounds.size.x;
        }

        public float Width
        {
            get { return width; }
            set
            {
                width = value;
                // Example: ends 1 and 1 wide, middle sprite 2 wide, Width 6, giving a middle scale
                // of (6-1-1)/2 = 2; a width smaller than both ends together clamps to 0.
                float middleScale = (value - LeftEnd.sprite.bounds.size.x - RightEnd.sprite.bounds.size.x)/Middle.sprite.bounds.size.x;
                middleScale = Math.Max(middleScale, 0f);
                Middle.transform.localScale = new Vector3(middleScale, 1, 1);
                // The right end goes to the middle's local x plus its scaled width; the left end
                // is never moved.
                RightEnd.transform.localPosition = new Vector3(
                    Middle.sprite.bounds.size.x * middleScale + Middle.transform.localPosition.x, 
                    RightEnd.transform.localPosition.y, RightEnd.transform.localPosition.z);
            }
        }

        public float ExtensionWidth
        {
            set
            {
                // Sets the middle part's width alone: the ends' widths are added back before going
                // through Width.
                Width = value + LeftEnd.sprite.bounds.size.x + RightEnd.sprite.bounds.size.x;
            }
        }

        public void Show()
        {
            LeftEnd.enabled = RightEnd.enabled = Middle.enabled = true;
        }

        public void Hide()
        {
            LeftEnd.enabled = RightEnd.enabled = Middle.enabled = false;
        }
    }
}
