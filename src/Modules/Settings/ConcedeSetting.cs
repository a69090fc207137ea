/*
 * Click handler for conceding. Clicking dispatches the signal that shows the concede window.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class ConcedeSetting : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ShowConcedeWindowSignal GameConcede { get; set; }

        public void OnClick()
        {
            GameConcede.Dispatch();
        }
    }
}
