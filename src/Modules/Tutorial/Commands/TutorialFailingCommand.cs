/*
 * When the tutorial is failing, dispatches the signal that draws attention to the back button.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Commands
{
    public class TutorialFailingCommand : Command
    {
        [Inject]
        public IndicateBackButtonSignal IndicateBackButtonSignal { get; set; }

        public override void Execute()
        {
            IndicateBackButtonSignal.Dispatch();
        }
    }
}
