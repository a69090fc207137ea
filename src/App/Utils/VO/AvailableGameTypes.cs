namespace Assets.Scripts.Billiards.App.Utils.VO
{
	public enum AvailableGameTypes
	{
		Billiard8 = 1,
		Billiard9 = 2,
		Billiard8UK = 3,
		Snooker = 4
	}
}
