/*
 * Drag policy that lets a ball be dragged only while it is neither out nor eliminated.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class SinglePlayerDragPolicy: IDragPolicy
	{
		public SinglePlayerDragPolicy ()
		{
		}

		public bool CanBallBeDragged(BallModel ballModel)
		{
			if (!ballModel.IsOut && !ballModel.IsEliminated)
				return true;
			else
				return false;
		}
	}
}
