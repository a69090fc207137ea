// Imported by Modules/Preloader/Tasks/CheckUpdatePreloaderTask.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.ControllersCommon { }
