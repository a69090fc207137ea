// Stand-in for the outside namespace "Entity" that Modules/Preloader/Tasks/AssetsHolderPreloaderTask.cs imports
// beside the Android Native Audio plug-in; no type of it is used, so it only has to exist.
namespace Entity { internal static class Namespace { } }
