/*
 * Base for shop item behaviours with two overridable hooks, filling from an item and setting the
 * odd flag, both empty here.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
    public class IShopItem : StrangeBehaviour
    {
        public virtual void FillWithItem(ShopItemBaseVO itemBase)
        {
        }
        public virtual void SetOdd(bool odd)
        {
        }
    }
}
