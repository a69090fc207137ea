/*
 * FiltersModel starts with every member on, NONE included, and so any new one too.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
	public enum FilterType
	{
		NONE,
		EPIC,
		PRO,
		NATIONAL,
		OWNED,
		PROMO
	}
}
