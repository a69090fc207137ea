// Imported by Modules/PlayerProfile/Controllers/Profil/GameStatisticsAnimationController.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Table.Game.Component { }
