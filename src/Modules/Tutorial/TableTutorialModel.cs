/*
 * Holds the tutorial table state: the current step index as a notifiable value, and the ball to
 * pot. It also lays out a table from saved history data. SetupTable places the balls through the
 * physics engine and dispatches signals that move each ball to the table or to the rail, depending
 * on its under-table flag. It then applies the positions again, and after 0.1 s dispatches a reset
 * and restores the cue alpha.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TableTutorialModel : ITableTutorialModel
    {
        public TableTutorialModel()
        {
            // -1 means no step has been set yet; TutorialEngine writes the current step index
            // here.
            TutorialStep = new NotifiableValue<int>(-1);
        }

        public NotifiableValue<int> TutorialStep { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public MoveBallToTableSignal MoveBallToTable { get; set; }

        [Inject]
        public MoveBallToRailSignal MoveBallToRail { get; set; }

        [Inject]
        public CueModel CueModel { get; set; }

        [Inject]
        public ResetSignal Reset { get; set; }

        public int CurrentBallToPot { get; set; }

        public void Clear() 
        {
            // Clear resets only the ball to pot and leaves the step index unchanged.
            CurrentBallToPot = -1;
        }

        public void SetupTable(HistoryData tableData)
        {
            PhysicsEngine.SetBallPositions(tableData.tableDescription);
            MoveBallsToTable();
            MoveBallsToRail();
            // The positions are applied again after the move signals, so the table description's
            // positions are the last ones set.
            PhysicsEngine.SetBallPositions(tableData.tableDescription);
            DOVirtual.DelayedCall(0.1f, () => 
            {
                Reset.Dispatch();
                CueModel.Alpha = tableData.Alpha;
            });
        }

        private void MoveBallsToTable()
        {
            for (int i = 0; i < PhysicsEngine.Balls.Count; i++)
            {
                // Balls not marked as under the table are sent to the table here; the next loop
                // sends the under-table ones to the rail.
                if (!PhysicsEngine.Balls[i].IsUnderTable)
                {
                    MoveBallToTable.Dispatch(PhysicsEngine.Balls[i]);
                }
            }
        }

        private void MoveBallsToRail()
        {
            for (int i = 0; i < PhysicsEngine.Balls.Count; i++)
            {
                if (PhysicsEngine.Balls[i].IsUnderTable)
                {
                    MoveBallToRail.Dispatch(PhysicsEngine.Balls[i]);
                }
            }
        }
    }
}
