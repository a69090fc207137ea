/*
 * Forwards a turn timeout to the table service; the command holds no state and does nothing else.
 */
using Assets.Scripts.Billiards.Modules.Table.Services;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class TimeoutCommand : Command
    {
        [Inject]
        public TableService TableService { get; set; }
        
        public TimeoutCommand() { }

        public override void Execute()
        {
            TableService.SendTimeout();
        }
    }
}
