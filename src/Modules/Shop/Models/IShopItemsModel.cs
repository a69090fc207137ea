/*
 * Keeps an in-memory catalogue for one kind of shop item. Items are added without duplicates and
 * looked up by Id, or case-insensitively by purchase id. They come back either as the live list or
 * as sorted copies ordered by galsaro-equivalent price or by name. The nested comparers supply the
 * four orderings, and the typed subclasses in ShopItemsModel fix T for each shop category.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public class IShopItemsModel<T> where T : ShopItemBaseVO
    {
        private List<T> shopItems = new List<T>();

        public void Add(T item) {
            // Contains uses the item's equality, so adding the same instance twice keeps one
            // entry.
            if (!shopItems.Contains(item)) {
                shopItems.Add(item);
            }
        }

        /// <summary>
        /// A linear scan returns the first item whose Id equals id, or null if none does.
        /// </summary>
        public T Get(string id) {
            T result = null;
            foreach (var shopItem in shopItems)
            {
                if (shopItem.Id.Equals(id)) {
                    result = shopItem;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Both sides are lower-cased, so "Gold_1" finds an item whose PurchaseId is "GOLD_1"; a
        /// null id or a null item PurchaseId throws.
        /// </summary>
        public ShopItemBaseVO GetByPurchaseId(string id)
        {
            T result = null;
            foreach (var shopItem in shopItems)
            {
                if (shopItem.PurchaseId.ToLower().Equals(id.ToLower()))
                {
                    result = shopItem;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the backing list itself, so changes made through it alter the model.
        /// </summary>
        public List<T> ShopItems {
            get { return shopItems; }
        }

        public List<T> PriceSortedShopItems(bool asc)
        {
            // Sorts a copy, so shopItems keeps its insertion order.
            var list = new List<T>(shopItems);
            var comparer = GetPriceComparer(asc);
            list.Sort(comparer);
            return list;
        }

        public List<T> NameSortedShopItems(bool asc)
        {
            var list = new List<T>(shopItems);
            var comparer = GetNameComparer(asc);
            list.Sort(comparer);
            return list;
        }

        private IComparer<T> GetPriceComparer(bool asc)
        {
            if (asc)
            {
                return new ShopItemPriceAscComparer();
            }

            return new ShopItemPriceDescComparer();
        }

        private IComparer<T> GetNameComparer(bool asc)
        {
            if (asc)
            {
                return new ShopItemNameAscComparer();
            }

            return new ShopItemNameDescComparer();
        }

        public void Clear()
        {
            ShopItems.Clear();
        }

        private class ShopItemPriceAscComparer : Comparer<T>
        {
            public override int Compare(T shopItem1, T shopItem2)
            {
                return shopItem1.SortValue.CompareTo(shopItem2.SortValue);
            }
        }

        private class ShopItemPriceDescComparer : Comparer<T>
        {
            public override int Compare(T shopItem1, T shopItem2)
            {
                // Negating the ascending result reverses the order, and items with equal SortValue
                // still compare as 0.
                return -1 * shopItem1.SortValue.CompareTo(shopItem2.SortValue);
            }
        }

        private class ShopItemNameAscComparer : Comparer<T>
        {
            public override int Compare(T shopItem1, T shopItem2)
            {
                // String.CompareTo is culture-sensitive, and it throws when the first item's Name
                // is null.
                return shopItem1.Name.CompareTo(shopItem2.Name);
            }
        }

        private class ShopItemNameDescComparer : Comparer<T>
        {
            public override int Compare(T shopItem1, T shopItem2)
            {
                return -1 * shopItem1.Name.CompareTo(shopItem2.Name);
            }
        }
    }
}
