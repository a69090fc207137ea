/*
 * Setting RawTint stores a color and writes it, alpha included, over every SpriteRenderer and UI
 * Image on this object and its active children; reading it returns the last color set, white at
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class HierarchyTinter : MonoBehaviour
    {
        private Color rawTint = Color.white;

        public Color RawTint
        {
            get { return rawTint; }
            set
            {
                rawTint = value;
                // Children added or activated later keep their own color until RawTint is set
                // again.
                foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
                {
                    spriteRenderer.color = value;
                }
                foreach (Image image in GetComponentsInChildren<Image>())
                {
                    image.color = value;
                }
            }
        }
    }
}
