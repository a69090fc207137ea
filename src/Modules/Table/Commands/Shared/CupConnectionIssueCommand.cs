/*
 * Reacts to a cup connection issue by showing the lost-connection window, but only when the player
 * service connection is in the ERROR state; any other status is ignored.
 */
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Signals;
using Gamedesire.SGS.Applogic;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    internal class CupConnectionIssueCommand : Command
    {
        public CupConnectionIssueCommand() { }

        [Inject]
        public ShowLostConnectionWindowSignal ShowLostConnectionWindowSignal { get; set; }
        [Inject]
        public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

        public override void Execute()
        {
            if (LogicConnectionStatusModel.PlayerServiceConnectionStatus == SimpleConnectionStatuses.ERROR)
            {
                ShowLostConnectionWindowSignal.Dispatch();
            }
        }
    }
}
