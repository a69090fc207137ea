/*
 * Holds the table's current state, which starts as TableStates.Move.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class StateInTable
	{
		public TableStates TableState;

		public StateInTable ()
		{
			TableState = TableStates.Move;
		}
	}
}
