// Imported by the multiplayer commands in Modules/Table/Commands/Multiplayer/, which use none of its types.
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket { }
