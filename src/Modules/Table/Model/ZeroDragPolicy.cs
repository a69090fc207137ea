namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class ZeroDragPolicy:IDragPolicy
	{
		//This one will prevent ALL the balls from being dragged,
		//No need to create special rules for watching/replaying/training mode etc...
		public ZeroDragPolicy ()
		{
		}

		public bool CanBallBeDragged(BallModel ballModel)
		{
			return false;
		}
	}
}
