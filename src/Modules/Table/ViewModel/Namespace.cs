// Imported by Modules/Table/SharedTableController.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Table.ViewModel { }
