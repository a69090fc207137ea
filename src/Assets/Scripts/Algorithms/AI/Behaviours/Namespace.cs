// Imported by Modules/Table/Commands/Multiplayer/ShowPendingAchievementsScreenCommand.cs, which uses none of its types.
namespace Assets.Scripts.Algorithms.AI.Behaviours { }
