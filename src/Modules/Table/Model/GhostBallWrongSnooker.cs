/*
 * Checks snooker targets against the table's targeted-ball value. A negative value allows ids 7
 * and up, and zero allows ids below 7. Any other value allows only that exact id, and only while
 * the ball isn't snooked.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class GhostBallWrongSnooker : IGhostBallWrong
    {
        [Inject]
        public TableModel TableModel { get; set; }

        public bool IsMoveValid(int ballId)
        {
            if ((int) TableModel.TargetedBall < 0 && ballId >= 7)
            {
                return true;
            }

            if ((int) TableModel.TargetedBall == 0 && ballId < 7)
            {
                return true;
            }

            if ((int) TableModel.TargetedBall == ballId && !TableModel.BallIsSnooked(ballId))
            {
                return true;
            }

            return false;
        }
    }
}
