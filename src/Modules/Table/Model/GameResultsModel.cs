/*
 * Pairs the player's and the opponent's game results, injected under separate names. ToString
 * formats both, each on its own indented line.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class GameResultsModel
	{
		[Inject ("PlayerResultsModel")]
		public PlayerGameResultsModel PlayerResultsModel { get; set; }

		[Inject ("OpponentResultsModel")]
		public PlayerGameResultsModel OpponentResultsModel { get; set; }

		public override string ToString ()
		{
			return string.Format ("[GameResultsModel: \n\tPlayerResultsModel={0}, \n\tOpponentResultsModel={1}]", PlayerResultsModel, OpponentResultsModel);
		}
	}
}
