/*
 * Stacks the RectTransform children directly under this object one after another along the chosen
 * axis, then resizes the object to wrap them plus padding. Expand runs on Start and can be called
 * again: it resets two running totals and, for each child in transform order, sets anchor and
 * pivot, places the child at the current running offset, and only then grows the totals, so
 * placement must come before the size update. Finally it sets sizeDelta from the totals and
 * padding. VERTICAL lays children out left to right along x, and HORIZONTAL stacks them top to
 * bottom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public class ExpandPanel : MonoBehaviour
    {
        public Axis ExpandAxis;

        [SerializeField] private Padding Padding;
        [SerializeField] private float Spacing;

        /// <summary>
        /// Running length along the stacking direction: each child's size plus Spacing, including a
        /// trailing Spacing after the last child.
        /// </summary>
        private float expandAxisSize;

        /// <summary>
        /// Largest child size across the stacking direction, used for the panel's other dimension.
        /// </summary>
        private float constAxisSize;

        public void Start()
        {
            Expand();
        }

        public void Expand()
        {
            var children = GetFirstChildLevel();

            expandAxisSize = 0;
            constAxisSize = 0;

            // With no RectTransform children the totals stay zero and the panel's size is left as
            // it was.
            if (children == null) { return; }

            foreach (var child in children)
            {
                SetAnchors(child);
                SetPosition(child);
                SetAxisesSizes(child);
            }

            SetContentSize();
        }

        private RectTransform[] GetFirstChildLevel()
        {
            var children = new List<RectTransform>();
            foreach (Transform child in transform)
            {
                if (child.gameObject.GetComponent<RectTransform>() != null)
                {
                    children.Add(child.gameObject.GetComponent<RectTransform>());
                }
            }

            // Returns null rather than an empty array when no child has a RectTransform; Expand
            // checks for that.
            return children.Count == 0 ? null : children.ToArray();
        }

        private void SetAnchors(RectTransform rectTransform)
        {
            var anchor = new Vector2();

            // VERTICAL pins anchor and pivot to the left-middle point; HORIZONTAL and any other
            // value pin them to the top-centre.
            switch (ExpandAxis)
            {
                case Axis.VERTICAL:
                    anchor.x = 0f;
                    anchor.y = 0.5f;
                    break;
                case Axis.HORIZONTAL:
                default:
                    anchor.x = 0.5f;
                    anchor.y = 1f;
                    break;
            }

            rectTransform.anchorMin = anchor;
            rectTransform.anchorMax = anchor;
            rectTransform.pivot = anchor;
        }

        private void SetPosition(RectTransform rectTransform)
        {
            switch (ExpandAxis)
            {
                case Axis.VERTICAL:
                    // Example: Padding.Left 10, children 100 and 50 wide, Spacing 5: the first
                    // sits at x 10, the second at x 115.
                    rectTransform.anchoredPosition = new Vector2(expandAxisSize + Padding.Left, -(Padding.Top - Padding.Button) / 2);
                    break;
                case Axis.HORIZONTAL:
                default:
                    // Each child is centred horizontally, shifted by half the Left/Right
                    // difference, and pushed down by the running height plus Top padding.
                    rectTransform.anchoredPosition = new Vector2((Padding.Left - Padding.Right) / 2, -expandAxisSize - Padding.Top);
                    break;
            }
        }

        private void SetAxisesSizes(RectTransform rectTransform)
        {
            switch (ExpandAxis)
            {
                case Axis.VERTICAL:
                    constAxisSize = Math.Max(constAxisSize, rectTransform.rect.height);
                    expandAxisSize += rectTransform.rect.width + Spacing;
                    break;
                case Axis.HORIZONTAL:
                default:
                    constAxisSize = Math.Max(constAxisSize, rectTransform.rect.width);
                    // Example: heights 40 and 60 with Spacing 8 give 108, which includes the
                    // spacing after the last child.
                    expandAxisSize += rectTransform.rect.height + Spacing;
                    Debug.Log("H: " + rectTransform.rect.height + ", W: " + rectTransform.rect.width);
                    break;
            }
        }

        private void SetContentSize()
        {
            var horizontalPadding = Padding.Left + Padding.Right;
            var verticalPadding = Padding.Top + Padding.Button;

            switch (ExpandAxis)
            {
                case Axis.VERTICAL:
                    // Example: widths 100 and 50 with Spacing 5 give 160, so the panel is 160 plus
                    // Left and Right padding wide.
                    GetComponent<RectTransform>().sizeDelta = new Vector2(expandAxisSize + horizontalPadding, constAxisSize + verticalPadding);
                    break;
                case Axis.HORIZONTAL:
                default:
                    GetComponent<RectTransform>().sizeDelta = new Vector2(constAxisSize + horizontalPadding, expandAxisSize + verticalPadding);
                    break;
            }
        }
    }
}
