// Imported by Assets/Billiards/App/Commands/Items/ActivateCueCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Helpers.Geoblocking { }
