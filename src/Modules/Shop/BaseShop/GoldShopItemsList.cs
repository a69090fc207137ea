/*
 * Gold shop item list drawing its item objects from a pool: each new item is taken from the pool
 * with its scale reset to 1, and on destroy every current item is handed back before the base
 * cleanup.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
    public class GoldShopItemsList : ItemsList<ShopItemVO>
    {
        protected override GameObject GetNewItemInstance()
        {
            // The pool is set up on demand in case an item is needed before it was initialized.
            if (!pool)
            {
                Initialize();
            }
            GameObject item = pool.GetPooledObject();
            item.transform.localScale = new Vector3(1, 1, 1);
            return item;
        }

        protected override void OnDestroy()
        {
            // Same on-demand setup, so items can still be returned if the list is destroyed first.
            if (!pool)
            {
                Initialize();
            }
            foreach (KeyValuePair<string, GameObject> item in items)
            {
                pool.ReturnPooledObject(item.Value);
            }
            base.OnDestroy();
        }
    }
}
