/*
 * Inspector-editable pair that ties a ShopType to the GameObject shown for it.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop {

    [Serializable]
    public class ShopContainerDefinition {
		[SerializeField]
		public ShopType shopType;

        [SerializeField]
        public GameObject shop;
    }
}
