// Imported by App/Commands/BackButtonPressedCommand.cs, App/Commands/GetGameStateCommand.cs, which use none of its types.
namespace Assets.Scripts.Billiards.Leaderboard { }
