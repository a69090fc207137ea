/*
 * Contract giving a yes/no answer for a single BallModel.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public interface IDragPolicy
	{
		bool CanBallBeDragged(BallModel ballModel);
	}
}
