/*
 * Holds the sorting type currently picked for the shop.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
	public class SortingModel
	{
		public SortingType CurrentSorting { get; set; }
	}
}
