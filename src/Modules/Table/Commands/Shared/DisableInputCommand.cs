/*
 * Turns table input off by clearing InputEnabledModel.IsEnabled; nothing else is changed.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class DisableInputCommand : Command
    {

        public DisableInputCommand() { }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        public override void Execute()
        {
            InputEnabledModel.IsEnabled = false;
        }
    }
}
