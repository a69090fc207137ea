namespace Assets.Scripts.Billiards.App.Models
{
	public enum GameTypes
	{
		Undefined = 0,
		Billiard8 = 1,
		Billiard9 = 2,
		Billiard8UK = 3,
		Snooker = 4,
		Normal = Billiard8
	}
}
