/*
 * Hands a serialized content object and card face to the CardContentManager under a spawned card,
 * with an inspector-set order exposed through IInitializer.
 */
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Lobby.Card;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card.Initializers
{
    public class CardContentInitializer : MonoBehaviour, IInitializer
    {
        [SerializeField]
        private GameObject contentToBeAdded;
        [SerializeField]
        private CardFace cardFace;

        [SerializeField]
        private int initializeOrder;
        public int InitializeOrder
        {
            get { return initializeOrder; }
            set { initializeOrder = value; }
        }

        public void Initialize(GameObject spawnedObject)
        {
            // Searches the spawned object and its children; the first CardContentManager found
            // receives the content.
            var contentManager = spawnedObject.GetComponentInChildren<CardContentManager>();
            contentManager.SetContentToManage(contentToBeAdded, cardFace);
        }
    }
}
