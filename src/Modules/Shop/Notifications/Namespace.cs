// Imported by Modules/Table/Commands/Multiplayer/PrepareEndGameSummaryCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Shop.Notifications { }
