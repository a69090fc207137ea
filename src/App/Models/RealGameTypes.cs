namespace Assets.Scripts.Billiards.App.Models
{
	public enum RealGameTypes
	{
		Billiard8 = 1,
		Billiard9 = 2,
		Billiard8UK = 3,
		Snooker = 4,
		SnookerExpert = 5,
		SnookerSix = 6
	}
}
