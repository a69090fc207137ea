/*
 * A single condition, NO_WINDOWS, which as zero is also the default.
 */
namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Data
{
	public enum ShowSpecialOfferConditions
	{
		NO_WINDOWS
	}
}
