// Imported by Modules/Table/Commands/Multiplayer/BuyCueCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Popup { }
