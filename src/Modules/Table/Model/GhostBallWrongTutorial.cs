/*
 * Allows only the ball the tutorial is asking the player to pot. PotBallAction stores that ball in
 * the shared tutorial model.
 */
using Assets.Scripts.Billiards.Modules.Tutorial;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class GhostBallWrongTutorial : IGhostBallWrong
    {
        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }

        public bool IsMoveValid(int ballId)
        {
            return ballId == TableTutorialModel.CurrentBallToPot;
        }
    }
}
