// Imported by Modules/Table/Multiplayer/OpenMyCues/OpenMyCuesInPlayerProfileController.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Multiplayer.Signals { }
