/*
 * Hosts the currently displayed shop, built from a prefab chosen by ShopType. createShopStatesMap
 * must run before Show or ShowImmediate, which silently ignore unmapped types. Each switch
 * instantiates and injects a new prefab copy. The old copy moves to previousContent until it is
 * destroyed. Show slides the old copy out and the new one in, destroying the old one when its
 * tween completes. ShowImmediate slides the new copy in and destroys the old one at once.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.Container
{
    public class ShopContainer : View
    {
        #region Injections

        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ShopContentSwitchingSignal ShopContentSwitchingSignal { get; set; }

        [Inject]
        public ShopContentSwitchedSignal ShopContentSwitchedSignal { get; set; }
        #endregion

        #region Private Fields

        private GameObject currentContent;
        private GameObject previousContent;
        #endregion

        #region Public methods

        public void createShopStatesMap()
        {
            foreach (ShopContainerDefinition shopContainerDefinition in temporaryShops)
            {
                // Dictionary.Add throws on a duplicate key. Each shop type may therefore appear
                // once in the serialized list, and this method may run only once per instance.
                shops.Add(shopContainerDefinition.shopType, shopContainerDefinition.shop);
            }
        }

        public void ShowImmediate(ShopType selected)
        {
            GameObject shop;
            if (shops.TryGetValue(selected, out shop))
            {
				//display target shop menu immediately
                AddContent(shop);
                // The new content still slides in here. Only the removal of the old content skips
                // its animation.
                AnimateShowingShopContent(currentContent);

				//check if any other shop is displayed before
                if (previousContent != null)
                {
                    RemoveContent();
                }
            }
        }

        public void Show(ShopType selected)
        {
            GameObject shop;
            if (shops.TryGetValue(selected, out shop))
            {
                SwitchContent(shop);
            }
        }
        #endregion

        #region Private methods

        private void SwitchContent(GameObject shopGO)
        {
            AddContent(shopGO);

            // On the very first switch there is no previous content, so the new shop appears in
            // place. No animation runs and neither signal fires. Otherwise the switched signal
            // fires from RemoveContent when the exit tween completes.
            if (previousContent != null)
            {
                ShopContentSwitchingSignal.Dispatch();

                AnimateRemovingShopContent(previousContent)
                    .OnComplete(RemoveContent);

                AnimateShowingShopContent(currentContent);
            }
        }

        private void RemoveContent()
        {
            if (previousContent != null)
            {
                Destroy(previousContent);
            }

            ShopContentSwitchedSignal.Dispatch();
        }

        private void AddContent(GameObject shopGO)
        {
            // Previous content still present means an earlier exit tween has not finished. It is
            // destroyed now, so at most two shop instances exist at a time.
            if (previousContent)
            {
                Destroy(previousContent);
            }

            previousContent = currentContent;

            currentContent = Instantiate(shopGO);
            currentContent.transform.SetParent(transform, false);

            GameObjectHelper.InjectAndSpawnSubPrefabs(currentContent, Injector);
        }

        private Tweener AnimateShowingShopContent(GameObject shopContent)
        {
            Vector3 targetPosition = shopContent.transform.localPosition;
            // The content is moved 3200 units right of its laid-out position and tweened back to
            // it over animationSpeed seconds.
            shopContent.transform.localPosition = targetPosition + new Vector3(3200f, 0, 0);
            return shopContent.transform.DOLocalMove(targetPosition, animationSpeed);
        }

        private Tweener AnimateRemovingShopContent(GameObject shopContent)
        {
            // The exit tween moves the content 3200 units left of its current position. The caller
            // destroys it when the tween completes.
            Vector3 targetPosition = shopContent.transform.localPosition + new Vector3(-3200f, 0, 0);
            return shopContent.transform.DOLocalMove(targetPosition, animationSpeed);
        }
        #endregion

        #region Serialized Fields

        [SerializeField]
        private List<ShopContainerDefinition> temporaryShops = new List<ShopContainerDefinition>();
        #endregion

        #region Private Fields

        [SerializeField]
        private float animationSpeed = 0.5f;

        private Dictionary<ShopType, GameObject> shops = new Dictionary<ShopType, GameObject>();
        #endregion
    }
}
