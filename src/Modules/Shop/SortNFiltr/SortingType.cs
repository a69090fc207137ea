/*
 * Price or name, each rising or falling; PRICE_UP is the default.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
	public enum SortingType
	{
		PRICE_UP,
		PRICE_DOWN,
		NAME_UP,
		NAME_DOWN
	}
}
