/*
 * Gives the table's Move state a second name for input being enabled.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Model
{
	public static class TableEventType
	{
		public const TableStates INPUT_ENABLED = TableStates.Move;
	}
}
