// Imported by Modules/Table/Commands/Multiplayer/PrepareEndGameSummaryCommand.cs, Modules/Table/Commands/Multiplayer/ShowPendingAchievementsScreenCommand.cs, which use none of its types.
namespace Assets.Scripts.Common.Services.Commerce.Responses { }
