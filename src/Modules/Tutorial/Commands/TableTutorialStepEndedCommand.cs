/*
 * Passes the finished step number, injected with the signal, to the tutorial model so that step is
 * recorded as done.
 */
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Commands
{
    public class TableTutorialStepEndedCommand : Command
    {
        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        [Inject]
        public int LastFinishedStep { get; set; }

        public override void Execute()
        {
            AppTutorialModel.FinishStep(LastFinishedStep);
        }
    }
}
