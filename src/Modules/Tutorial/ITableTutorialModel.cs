/*
 * Contract for tutorial table state: a NotifiableValue<int> step, a settable int ball number, a
 * Clear call, and table setup from a HistoryData.
 */
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public interface ITableTutorialModel
    {
        NotifiableValue<int> TutorialStep { get; }
        int CurrentBallToPot { get; set; }
        void Clear();
        void SetupTable(HistoryData tableData);
    }
}
