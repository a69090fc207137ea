/*
 * Lays out the table from stored history data through the shared tutorial model, then reports
 * Finished straight away within Perform.
 */
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class SetupTableAction : ATutorialAction
    {
        private HistoryData tableData;

        public SetupTableAction(HistoryData data)
        {
            tableData = data;
        }

        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }

        public override void Perform()
        {
            TableTutorialModel.SetupTable(tableData);
            Finished(this);
        }
    }
}
