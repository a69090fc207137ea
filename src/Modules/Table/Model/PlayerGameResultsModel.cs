/*
 * Holds one player's end-of-game figures: win flag, balls pocketed, longest run, points, max
 * break, fouls, concession and disconnect flags. XP gained is a notifiable value, starting at 0,
 * so it can be updated and observed after the other figures are filled in.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class PlayerGameResultsModel
	{
		public PlayerGameResultsModel ()
		{
			XPGained = new NotifiableValue<int> (0);
		}

		public bool IsWinner { get; set; }

		public int BallsPocketed { get; set; }

		public int LongestRun { get; set; }

		public int Points { get; set; }

		public int MaxBreak { get; set; }

		public int Fouls { get; set; }

		public bool PlayerConceded { get; set; }

		public NotifiableValue<int> XPGained { get; set; }

		public bool PlayerDisconnect { get; set; }

		public override string ToString ()
		{
			// PlayerConceded and PlayerDisconnect are left out of this text, and XPGained prints
			// its current Value rather than the wrapper.
			return string.Format ("[PlayerGameResultsModel: IsWinner={0}, BallsPocketed={1}, LongestRun={2}, Points={3}, MaxBreak={4}, Fouls={5}, XPGained={6}]",IsWinner, BallsPocketed, LongestRun, Points, MaxBreak, Fouls,XPGained.Value);
		}
	}
}
