// Imported by Modules/Preloader/Tasks/CreatePlayerProfilePreloaderTask.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.PlayerProfile.View { }
