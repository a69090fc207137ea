/*
 * A command whose only action is to dispatch CloseSettingsSignal, so any binding that runs it ends
 * in the usual close path.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class CloseSettingsCommand : Command
    {
        [Inject]
        public CloseSettingsSignal CloseSettingsSignal { get; set; }

        public override void Execute()
        {
            CloseSettingsSignal.Dispatch();
        }
    }
}
