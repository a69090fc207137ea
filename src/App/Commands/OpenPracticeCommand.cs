using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Commands
{
    // Opens the single-player table when the lobby reaches TRAINING; the table's scene is part of the prefab
    public class OpenPracticeCommand : CreateTableCommand
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public override void Execute()
        {
            TableConnectionModel.GameType = AppStateModel.RealGameType;
            GameObjectHelper.BindInstances(Open("Prefabs/Table/SinglePlayer/SinglePlayerTableConnection"));
        }
    }
}
