// Imported by Modules/Table/Balls/DragArea.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Table.Incline { }
