/*
 * Named closed forms of IShopItemsModel, one per shop category, each fixing the item type it
 * stores: cues hold ShopCueItemVO, the generic model holds any ShopItemBaseVO, and the others hold
 * ShopItemVO.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public class ShopItemsModel : IShopItemsModel<ShopItemBaseVO>
    {
    }
    
    public class CueShopItemsModel : IShopItemsModel<ShopCueItemVO>
    {
    }

    public class PowerUpsShopItemsModel : IShopItemsModel<ShopItemVO>
    {
    }

    public class ScratchcardsShopItemsModel : IShopItemsModel<ShopItemVO>
    {
    }

    public class GoldShopItemsModel : IShopItemsModel<ShopItemVO>
    {
    }

    public class GalsaroShopItemsModel : IShopItemsModel<ShopItemVO>
    {
    }

    public class SpecialOfferItemsModel : IShopItemsModel<ShopItemVO>
    {
    }
}
