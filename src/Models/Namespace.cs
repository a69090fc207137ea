// Imported by Modules/Lobby/Card/GameModeController.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Models { }
