/*
 * Two rule objects decide whether the ball with a given id may be aimed at. The eight-ball rule
 * takes the current shooter's ball group and maps it to allowed ids. The nine-ball rule allows any
 * ball during a push-out and otherwise only the lowest-numbered ball still on the table.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class GhostBallWrong : IGhostBallWrong
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public PlayerGamestateModel GameStateModel { get; set; }

        public bool IsMoveValid(int ballId)
        {
            // Starts from the opponent's group and switches to the player's group on the player's
            // turn, so the check uses whoever is shooting.
            var type = TableModel.OpponentBalls;
            if (TableModel.IsMyTurn())
            {
                type = TableModel.PlayerBalls;
            }

            // With no group assigned, every id except 8 passes, including 0.
            if (type == EBallType.BALL_TYPE_UNKNOWN || type == EBallType.BALL_TYPE_NONE)
            {
                return ballId != 8;
            }

            if (type == EBallType.BALL_TYPE_BLACK)
            {
                return ballId == 8;
            }

            if (type == EBallType.BALL_TYPE_HALF)
            {
                return (ballId >= 9 && ballId <= 15);
            }

            if (type == EBallType.BALL_TYPE_FULL)
            {
                return (ballId >= 1 && ballId <= 7);
            }
            // Any other group value allows every ball.
            return true;
        }
    }

    public class GhostBallWrong9Ball : IGhostBallWrong
    {
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public PlayerGamestateModel GameStateModel { get; set; }

        [Inject("AllBalls")]
        public BallsCollection BallsOnTable { get; set;}

        public bool IsMoveValid(int ballId)
        {
            if (TableModel.Pushout)
            {
                return true;
            }

            // Id 0 is skipped. Example: with balls 3, 5 and 9 left, only 3 is valid. If no
            // non-zero ball remains, Min on the empty sequence throws.
            var minId = BallsOnTable.Balls.Where(ball => ball.Model.Id != 0 && !ball.Model.IsEliminated).Select(ball => ball.Model.Id).Min();
            if (ballId == minId)
            {
                return true;
            }
            return false;
        }
    }
}
