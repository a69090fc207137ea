/*
 * Allows every ball, so the controller's warning sprite stays hidden.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class GhostBallWrongSinglePlayer : IGhostBallWrong
    {
        public bool IsMoveValid(int ballId)
        {
            return true;
        }
    }
}
