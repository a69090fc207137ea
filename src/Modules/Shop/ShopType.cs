/*
 * Seven shop kinds; LOBBY, being zero, is the default value.
 */
namespace Assets.Scripts.Billiards.Modules.Shop
{
	public enum ShopType
	{
		LOBBY,
		GALSARO,
		GOLD,
		CUE,
		POWER_UP,
		SCRATCHES,
		POWER_UP_HELP
	}
}
