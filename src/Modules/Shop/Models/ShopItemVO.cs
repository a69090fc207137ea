/*
 * Shop entry for bought bundles, whose purchase id and store SKU both come from Item.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.Models {

	public class ShopItemVO : ShopItemBaseVO {
		
        public override string PurchaseId
	    {
            get { return Item; }
	    }

		public string Item { get; set; }

		public double WasValue { get; set; }

		public bool BestValue { get; set; }

		private string displayPrice;
		public string DisplayPrice {
			get {
				// An explicitly set display text wins; otherwise the numeric Price is formatted
				// with the current culture.
				if(displayPrice != null) {
					return displayPrice;
				}
				return Price.ToString();
			}
			set {
				displayPrice = value;
			}
		}

		public bool Preselected { get; set; }

		public string ShopSku {
			get {
				// The SKU is the bundle identifier, a dot and the lower-cased Item, so Item
				// "GOLD_1" gives "<bundle>.gold_1"; a null Item throws.
				return string.Format("{0}.{1}", BundleIdentifier, Item.ToLower());
			}
		}

		public string BundleIdentifier {
			get {
				return "com.gamedesire.poollivepro";
			}
		}
        public double NativeShopPrice { get; internal set; }
        public string NativeShopCurrency { get; internal set; }
    }
}
