/*
 * Scratch-card entry whose DistinctiveValue is Item instead of Id.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.Models {

    public class ShopScratchItemVO : ShopItemVO {
        public override string DistinctiveValue {
            get { return Item; }
        }
    }
}
