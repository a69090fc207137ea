/*
 * Plain data holder: a required amount, an owned amount and a currency string.
 */
namespace Assets.Scripts.Billiards.Modules.QuickOffer
{
	public class NotEnoughResourcesVO
	{
		public int requiredValue;

		public int ownedValue;

		public string currency;
	}
}
