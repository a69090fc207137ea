/*
 * Places where a purchase can start, used in purchase analytics events.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
	public enum PurchasePlaces
	{
		Lobby,
		Shop,
		Result_Screen,
		Player_Profile,
		Other,
		CRM,
		Quick_Offer
	}
}
