/*
 * Sets a GameObject and every descendant to one layer, recursing depth-first through each child
 * Transform.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public static class LayerHelper
    {
        public static void SetLayerRecursively(GameObject gameObject, int layer)
        {
            gameObject.layer = layer;
            foreach (Transform child in gameObject.transform)
            {
                SetLayerRecursively(child.gameObject, layer);
            }
        }
    }
}
