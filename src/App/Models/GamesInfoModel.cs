/*
 * Keeps player counts per table number for each game type, with separate dictionaries for regular
 * and tournament play, and answers queries for a single table or summed over tables. The GameTypes
 * overloads map each type to one dictionary. The RealGameTypes overload also splits snooker into
 * table ranges: 0–7 plus 13 for regular, 8–12 for expert and 14–16 for six. Unsupported types
 * return -1, which callers can tell apart from a real count of 0.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models
{
	/// <summary>
    /// Model which keep information about number of player playing game on table type
    /// </summary>
	public class GamesInfoModel
	{
		/// <summary>
		/// Each dictionary maps a table number to the number of players at that table.
		/// </summary>
		public Dictionary<int, int> eightBallPlayers;
		public Dictionary<int, int> nineBallPlayers;
		public Dictionary<int, int> blackBallPlayers;
		public Dictionary<int, int> snookerPlayers;

		/// <summary>
		/// Tournament counts are kept only for eight-ball, black-ball and snooker; nine-ball has no
		/// tournament dictionary.
		/// </summary>
		public Dictionary<int, int> eightBallTournamentPlayers;
		public Dictionary<int, int> blackBallTournamentPlayers;
		public Dictionary<int, int> snookerTournametPlayers;

		public GamesInfoModel()
		{
			this.eightBallPlayers = new Dictionary<int, int>();
			this.nineBallPlayers = new Dictionary<int, int>();
			this.blackBallPlayers = new Dictionary<int, int>();
			this.snookerPlayers = new Dictionary<int, int>();

			this.eightBallTournamentPlayers = new Dictionary<int, int>();
			this.blackBallTournamentPlayers = new Dictionary<int, int>();
			this.snookerTournametPlayers = new Dictionary<int, int>();
		}

        /// <summary>
        /// Inclusive snooker table range that the RealGameTypes overload counts as SnookerExpert.
        /// </summary>
        private const int FIRST_EXPERT_SNOOKER_TABLE = 8;
        private const int LAST_EXPERT_SNOOKER_TABLE = 12;

		/// <summary>
		/// Returns the count at one table, 0 when the table has no entry, or -1 for a game type
		/// without a dictionary.
		/// </summary>
		public int GetPlayersFor(GameTypes gameType, int table)
		{
			switch (gameType)
			{
			case GameTypes.Billiard8:
				return ReturnPlayersFor(this.eightBallPlayers, table);
			case GameTypes.Billiard8UK:
				return ReturnPlayersFor(this.blackBallPlayers, table);
			case GameTypes.Billiard9:
				return ReturnPlayersFor(this.nineBallPlayers, table);
			case GameTypes.Snooker:
				return ReturnPlayersFor(this.snookerPlayers, table);
			default:
				return -1;
			}
		}

		/// <summary>
		/// Sums every table of the type's dictionary; for example, {1:3, 4:5} gives 8.
		/// </summary>
		public int GetAllPlayersFor(GameTypes gameType)
		{
			switch (gameType)
			{
			case GameTypes.Billiard8:
				return ReturnAllPlayerFor(this.eightBallPlayers);
			case GameTypes.Billiard8UK:
				return ReturnAllPlayerFor(this.blackBallPlayers);
			case GameTypes.Billiard9:
				return ReturnAllPlayerFor(this.nineBallPlayers);
			case GameTypes.Snooker:
				return ReturnAllPlayerFor(this.snookerPlayers);
			default:
				return -1;
			}
		}

		/// <summary>
		/// An empty dictionary gives 0.
		/// </summary>
		private int ReturnAllPlayerFor(Dictionary<int, int> playersDictionary)
		{
			var count = 0;

			foreach (var item in playersDictionary.Values)
			{
				count += item;
			}

			return count;
		}

		public int GetAllTournamentPlayersFor(GameTypes gameType)
		{
			switch (gameType)
			{
			case GameTypes.Billiard8:
				return ReturnAllPlayerFor(this.eightBallTournamentPlayers);
			case GameTypes.Billiard8UK:
				return ReturnAllPlayerFor(this.blackBallTournamentPlayers);
			case GameTypes.Billiard9:
				// Nine-ball has no tournament dictionary, so this reports 0 instead of the -1 used
				// for unsupported types.
				return 0;
			case GameTypes.Snooker:
				return ReturnAllPlayerFor(this.snookerTournametPlayers);
			default:
				return -1;
			}
		}

		/// <summary>
		/// Billiard9 has no case here and falls to the default, so it yields -1, while
		/// GetAllTournamentPlayersFor yields 0 for it.
		/// </summary>
		public int GetTournametnPlayersFor(GameTypes gameType, int table)
		{
			switch (gameType)
			{
			case GameTypes.Billiard8:
				return ReturnPlayersFor(this.eightBallTournamentPlayers, table);
			case GameTypes.Billiard8UK:
				return ReturnPlayersFor(this.blackBallTournamentPlayers, table);
			case GameTypes.Snooker:
				return ReturnPlayersFor(this.snookerTournametPlayers, table);
			default:
				return -1;
			}
		}

        /// <summary>
        /// Snooker counts are split by table number. With counts {2:4, 9:1, 13:2}, Snooker gives 4
        /// + 2 = 6, SnookerExpert gives 1 and SnookerSix gives 0.
        /// </summary>
        public int GetAllPlayersFor(RealGameTypes realGameType)
        {
            switch (realGameType)
            {
                case RealGameTypes.Billiard8:
                    return ReturnAllPlayerFor(this.eightBallPlayers);
                case RealGameTypes.Billiard8UK:
                    return ReturnAllPlayerFor(this.blackBallPlayers);
                case RealGameTypes.Billiard9:
                    return ReturnAllPlayerFor(this.nineBallPlayers);
                case RealGameTypes.Snooker:
                    return ReturnPlayersForTableRange(this.snookerPlayers, 0, 7) + ReturnPlayersForTableRange(this.snookerPlayers, 13, 13);
                case RealGameTypes.SnookerExpert:
                    return ReturnPlayersForTableRange(this.snookerPlayers, FIRST_EXPERT_SNOOKER_TABLE, LAST_EXPERT_SNOOKER_TABLE);
                case RealGameTypes.SnookerSix:
                    // SnookerSix covers tables 14 through 16 inclusive.
                    return ReturnPlayersForTableRange(this.snookerPlayers, 14, 16);
                default:
                    return -1;
            }
        }

        /// <summary>
        /// All snooker tournament tables count under Snooker; SnookerExpert, SnookerSix and
        /// Billiard9 return -1.
        /// </summary>
        public int GetAllTournamentPlayersFor(RealGameTypes realGameType)
        {
            switch (realGameType)
            {
                case RealGameTypes.Billiard8:
                    return ReturnAllPlayerFor(this.eightBallTournamentPlayers);
                case RealGameTypes.Billiard8UK:
                    return ReturnAllPlayerFor(this.blackBallTournamentPlayers);
                case RealGameTypes.Snooker:
                    return ReturnAllPlayerFor(this.snookerTournametPlayers);
                default:
                    return -1;
            }
        }

		private int ReturnPlayersFor(Dictionary<int, int> playersDictionary, int table)
		{
			// A missing table key reads as 0 instead of throwing KeyNotFoundException.
			return playersDictionary.ContainsKey(table) ? playersDictionary[table] : 0;
		}

		/// <summary>
		/// Sums the snooker counts of tables firstTable through lastTable inclusive; a range with
		/// firstTable greater than lastTable gives 0.
		/// </summary>
		private int ReturnPlayersForTableRange(Dictionary<int, int> playersDictionary, int firstTable, int lastTable)
		{
			var result = 0;
			for ( var table = firstTable; table <= lastTable; table++)
			{
				result += ReturnPlayersFor(this.snookerPlayers, table);
			}
			return result;
		}
	}
}
