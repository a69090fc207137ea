// Imported by Modules/Table/Multiplayer/DebugDragEnablerSelector.cs and FriendMatchStakeSelector.cs, which use none of its types.
namespace Assets.Scripts.Billiards.Modules.Multiplayer { }
