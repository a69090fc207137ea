/*
 * Scratchcards list view. It gets the pool lazily when needed, forces pooled items back to unit
 * scale, and hands every instance in items back to the pool before the base destroy runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
	public class ScratchcardsItemsList : ItemsList<ShopItemVO>
	{
		protected override GameObject GetNewItemInstance()
		{
			if(!pool) Initialize();
			GameObject pooledItem = pool.GetPooledObject();
			pooledItem.transform.localScale = new Vector3(1, 1, 1);
			return pooledItem;
		}

		protected override void OnDestroy()
		{
			if(!pool) Initialize();

			foreach(KeyValuePair<string, GameObject> entry in items)
			{
				pool.ReturnPooledObject(entry.Value);
			}
			base.OnDestroy();
		}
	}
}
