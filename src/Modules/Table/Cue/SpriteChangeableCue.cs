/*
 * Swaps the sprite shown by the serialized renderer, so the cue's look can change at runtime.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class SpriteChangeableCue : StrangeBehaviour {

        [SerializeField]
        private SpriteRenderer Sprite;

        public void SetSprite(Sprite sprite)
        {
            Sprite.sprite = sprite;
        }
    }
}
