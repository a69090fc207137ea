/*
 * Base view for one shop list: it takes a pool for the narrow or wide item prefab, builds one
 * pooled instance per distinct item, and keeps each instance in the items map keyed by
 * DistinctiveValue. Initial data creates the instances. Later updates only hide, show and refill
 * the instances that already exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Shop.Models;


namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
	public abstract class ItemsList<T> : StrangeBehaviour where T : ShopItemBaseVO
	{
		[SerializeField]
		protected GameObject ItemPrefabNarrow;
		[SerializeField]
		protected GameObject ItemPrefabWide;
		protected Pool pool;
		/// <summary>
		/// Maps each DistinctiveValue to its instance; subclasses return these objects to the pool
		/// on destroy.
		/// </summary>
		public Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();

		[Inject]
		public ScreenDataModel ScreenDataModel { get; set;}

		[Inject]
		public PoolGlobal GlobalPool {get; set;}

		[PostConstruct]
		protected void Initialize()
		{
			// Runs after injection, so ScreenDataModel is set; any classification other than
			// NARROW gets the wide prefab's pool.
			if(ScreenDataModel.ScreenWidthClassification == ScreenWidthClassification.NARROW)
			{
				this.pool = GlobalPool.GetPool(ItemPrefabNarrow);
			}
			else
			{
				this.pool = GlobalPool.GetPool(ItemPrefabWide);
			}
		}

		protected virtual GameObject GetNewItemInstance() { return pool.GetPooledObject(); }

		public virtual void OnInitialDataPrepared(List<T> items)
		{
			// Sorts the caller's list in place so larger quantities come first, e.g. 20 ahead of
			// 5.
			items.Sort((a,b)=>
				(int)(b.Quantity-a.Quantity)
			);

			CreateItems(items);
		}

		void CreateItems(List<T> itemsList)
		{
			// The flag flips for every entry, duplicates included, so striping follows list
			// position, not the number of instances created.
			bool odd = true;

			foreach(T ItemVO in itemsList)
			{
				if(! items.ContainsKey(ItemVO.DistinctiveValue))
				{
					GameObject ShopItem = GetNewItemInstance();

					ShopItem.transform.SetParent(transform, false);
					ShopItem.GetComponent<IShopItem>().FillWithItem(ItemVO);
					ShopItem.GetComponent<IShopItem>().SetOdd(odd);
					items.Add(ItemVO.DistinctiveValue, ShopItem);
				}
				odd = !odd;
			}

			ScrollRect parentScroll = GetComponentInParent<ScrollRect>();

			if(parentScroll != null) {
				// Resets the enclosing scroll view to its left edge after filling.
				parentScroll.horizontalNormalizedPosition = 0;
			}
		}

		public virtual void OnDataUpdate(List<T> updatedItems)
		{
			// Hides every instance first; only keys found in the update are shown again, and
			// unknown keys create nothing.
			foreach(KeyValuePair<string, GameObject> kvp in items)
			{
				kvp.Value.SetActive(false);
			}

			foreach(ShopItemBaseVO ItemVO in updatedItems)
			{
				GameObject ShopItem;
				string distinctiveValue = ItemVO.DistinctiveValue;

				if(items.TryGetValue(distinctiveValue, out ShopItem)) //if items[item.id] exists!
				{
					ShopItem.SetActive(true);
					ShopItem.GetComponent<IShopItem>().FillWithItem(ItemVO);
				}
			}
		}
	}
}
