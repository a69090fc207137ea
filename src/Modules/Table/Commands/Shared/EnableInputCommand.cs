/*
 * Turns table input back on only when it is this player's turn and the balls are not being
 * simulated; otherwise IsEnabled is left as it was, not forced to false.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class EnableInputCommand : Command
    {
        public EnableInputCommand() {}

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public StateInTable StateInTable { get; set; }
        
        public override void Execute()
        {
            if (TableModel.IsMyTurn() && 
                StateInTable.TableState != TableStates.Simulation) 
            {
                InputEnabledModel.IsEnabled = true;
            }
        }
    }
}
