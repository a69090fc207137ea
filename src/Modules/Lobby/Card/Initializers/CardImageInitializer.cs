/*
 * Loads a sprite by its serialized name from the injected asset repository and sets it as the art
 * on both faces of a spawned card.
 */
using Assets.Scripts.Billiards.App.Services.Assets;
using Assets.Scripts.Common.Helpers;
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card.Initializers
{
    class CardImageInitializer : MonoBehaviour, IInitializer
    {
        [SerializeField]
        private String cardImageName = String.Empty;

        [Inject]
        public IAssetsRepository AssetManager { get; set; }

        /// <summary>
        /// Not serialized, so this stays 0 unless it is set in code.
        /// </summary>
        public int InitializeOrder { get; set; }

        public void Initialize(GameObject spawnedObject)
        {
            var cardImage = AssetManager.GetByName<Sprite>(cardImageName);

            Debug.Log(cardImageName);
            spawnedObject.GetComponentInChildren<CardImageController>().SetCardImage(cardImage);
        }
    }
}
