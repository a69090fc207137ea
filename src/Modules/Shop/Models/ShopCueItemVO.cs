/*
 * Cue shop entry: the constructor tags it as a cues item with quantity 1, and its purchase id is
 * its Id, so purchase-id lookups match cues by Id.
 */
using Assets.Scripts.Billiards.Modules.Shop.SortNFiltr;

namespace Assets.Scripts.Billiards.Modules.Shop.Models {
	public class ShopCueItemVO : ShopItemBaseVO {
		public CueItemStatus CueItemStatus;
		
		public ShopCueItemVO() {
            ItemInGame = ShopItemBaseVO.CUES_TYPE;
			Quantity = 1;
		}
	    
		public override string PurchaseId 
		{
		    get { return Id; }
		}

		public double PowerBonus { get; set; }
		public double SpinBonus { get; set; }
		public double RulerBonus { get; set; }
		public int Level { get; set; }
		public string Status { get; set; }

		public string Extras {
		    get; set;
		}

        public FilterType Filter { get; set; }

        public bool IsAvailable { get; set; }
    }
}
