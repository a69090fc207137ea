/*
 * Copies xp_gained and xp_gained_opponent from the injected JSON into the player's and the
 * opponent's XPGained values, casting each JSON number to int.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class ParseGamestateGameResultsCommand : Command
	{
		[Inject]
		public GameResultsModel GameResultsModel { set; get; }

		[Inject]
		public JSON Data { get; set; }

		public override void Execute ()
		{
			ParseGameResults(Data);
		}

		private void ParseGameResults(JSON data)
		{
			GameResultsModel.PlayerResultsModel.XPGained.Value = (int)data["xp_gained"].n;
			GameResultsModel.OpponentResultsModel.XPGained.Value = (int)data["xp_gained_opponent"].n;
		}
	}
}
