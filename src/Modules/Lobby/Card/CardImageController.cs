/*
 * Sets the card art and shows availability by swapping the front image's material between normal
 * and desaturated.
 */
using Assets.Scripts.Billiards.Modules.Lobby.Card;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class CardImageController : MonoBehaviour
    {
        [SerializeField]
        private Material desaturatedMaterial;
        [SerializeField]
        private Material normalMaterial;

        [SerializeField]
        private Image frontfaceCardImage;
        [SerializeField]
        private Image backfaceCardImage;

        public void SetCardAvaliability(bool cardAvailable)
        {
            // Only the front face changes material; the back face keeps whatever material it
            // already has.
            frontfaceCardImage.material = cardAvailable ? normalMaterial : desaturatedMaterial;
        }

        public void SetCardImage(Sprite newCardImage)
        {
            // Both faces get the same sprite so the art matches whichever side is showing.
            frontfaceCardImage.sprite = newCardImage;
            backfaceCardImage.sprite = newCardImage;
        }
    }
}
