/*
 * Power-ups list view that gets its pool lazily if Initialize has not run yet, resets each pooled
 * item's scale to 1, and returns every created item to the pool on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
	public class PowerUpsItemsList : ItemsList<ShopItemVO>
	{
		protected override GameObject GetNewItemInstance()
		{	if(!pool) Initialize();
			GameObject _GO = pool.GetPooledObject();
			_GO.transform.localScale = new Vector3(1, 1, 1);
			return _GO;
		}

		protected override void OnDestroy()
		{
			if(!pool) Initialize();

			foreach(KeyValuePair<string, GameObject> kvp in items)
			{
				pool.ReturnPooledObject(kvp.Value);
			}
			base.OnDestroy();
		}
	}
}
