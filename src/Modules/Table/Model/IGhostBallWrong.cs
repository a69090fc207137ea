/*
 * Contract giving a yes/no IsMoveValid answer for one ball id.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public interface IGhostBallWrong
	{
		bool IsMoveValid(int ballId);
	}
}
