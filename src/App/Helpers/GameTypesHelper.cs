/*
 * Translates between the game-type enum and the string ids and display names used for each game,
 * and converts between GameTypes and RealGameTypes. GetTypeString and GetTypeEnum are inverses for
 * the four playable types, so "pool9" maps to Billiard9 and back to "pool9". Unmatched input does
 * not throw: it falls through to an empty string or to GameTypes.Undefined.
 */
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Helpers
{
	public static class GameTypesHelper
	{
		public static string GetTypeString(GameTypes type)
		{
			switch (type)
			{
				case GameTypes.Billiard8: return "pool8";
				case GameTypes.Billiard9: return "pool9";
				case GameTypes.Billiard8UK: return "blackball";
				case GameTypes.Snooker: return "snooker";
				default: return string.Empty;
			}
		}

		public static GameTypes GetTypeEnum(string gameId)
		{
			switch (gameId)
			{
				case "pool8": return GameTypes.Billiard8;
				case "pool9": return GameTypes.Billiard9;
				case "blackball": return GameTypes.Billiard8UK;
				case "snooker": return GameTypes.Snooker;
				default: return GameTypes.Undefined;
			}
		}

		public static string GetNiceName(GameTypes type)
		{
			switch (type)
			{
				case GameTypes.Billiard8: return "8 Ball";
				case GameTypes.Billiard9: return "9 Ball";
				case GameTypes.Billiard8UK: return "Blackball";
				case GameTypes.Snooker: return "Snooker";
				default: return string.Empty;
			}
		}

		public static RealGameTypes ConvertToRealGameType(GameTypes type)
		{
			return (RealGameTypes)type;
		}

		/// <summary>
		/// SnookerExpert (4) and SnookerSix (5) both collapse to Snooker. Every other value shares
		/// its number with GameTypes, so RealGameTypes.Billiard8UK (2) casts to
		/// GameTypes.Billiard8UK (2).
		/// </summary>
		public static GameTypes ConvertToGameType(RealGameTypes type)
		{
			switch (type)
			{
				case RealGameTypes.SnookerExpert:
				case RealGameTypes.SnookerSix:
					return GameTypes.Snooker;
				default:
					return (GameTypes)type;
			}
		}
	}
}
