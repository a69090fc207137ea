// Imported by Modules/Lobby/DebugPlayerInfo.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.PhotonSchmotonNetwork { }
