using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Commands
{
    // Opens the tutorial table when the lobby reaches TUTORIAL; its rack is the one TutorialFactory sets up (snooker or 8 ball)
    public class OpenTutorialCommand : OpenPracticeCommand
    {
        public override void Execute()
        {
            TableConnectionModel.GameType = AppStateModel.CurrentGame == GameTypes.Snooker ? RealGameTypes.Snooker : RealGameTypes.Billiard8;
            GameObjectHelper.BindInstances(Open("Prefabs/Table/Tutorial/TutorialTableConnection"));
        }
    }
}
