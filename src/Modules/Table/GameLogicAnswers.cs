namespace Assets.Scripts.Billiards.Modules.Table
{
	// The group of an answer sent to the table logic
	public enum GameLogicAnswers
	{
		SelectHole,
		SelectBall
	}
}
