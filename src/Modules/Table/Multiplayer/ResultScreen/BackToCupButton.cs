/*
 * Button handler that moves the app state machine along the back-to-cup transition and then closes
 * the topmost window.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public class BackToCupButton : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        public void OnClick()
        {
            AppStateModel.FSM.ChangeState(AppTransitions.BACK_TO_CUP);
            CloseTopWindowSignal.Dispatch();
        }
    }
}
