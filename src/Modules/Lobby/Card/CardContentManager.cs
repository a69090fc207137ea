/*
 * Puts a fresh copy of a given prefab onto the front or back face of the CardFlipper found in this
 * object's children.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class CardContentManager : MonoBehaviour
    {
        public void SetContentToManage(GameObject content, CardFace cardFace)
        {
            CardFlipper flipper = GetComponentInChildren<CardFlipper>();
            GameObject face = cardFace == CardFace.FRONT ? flipper.CardFrontface : flipper.CardBackface;
            GameObject managedContent = Instantiate(content);
            // Passing false keeps the copy's local layout relative to the face.
            managedContent.transform.SetParent(face.transform, false);
        }
    }
}
