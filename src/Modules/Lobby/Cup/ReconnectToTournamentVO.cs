/*
 * Immutable value object holding a tournament table's location ID, game type and table ID, all
 * fixed at construction.
 */
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup
	{
	public class ReconnectToTournamentVO
		{
		public readonly string locationId;
		public readonly GameTypes gameType;
		public readonly int tableId;

		public ReconnectToTournamentVO(string locationId, GameTypes gameType, int tableId)
			{
			this.locationId = locationId;
			this.gameType = gameType;
			this.tableId = tableId;
			}
		}
	}
