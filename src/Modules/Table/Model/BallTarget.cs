namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	// Special values of TableModel.TargetedBall
	public static class BallTarget
	{
		// the player nominates the ball himself
		public const int None = 0;
	}
}
