/*
 * Closes all open windows when the turn belongs to the local player. Both conditions must hold, so
 * nothing is closed between games even on the player's turn.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class CloseAllWindowsOnMyTurnCommand : Command
    {
        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        public override void Execute()
        {
            if (TableModel.IsMyTurn() && !TableModel.IsBetweenGames)
            {
                CloseAllWindowsSignal.Dispatch();
            }
        }

    }
}
