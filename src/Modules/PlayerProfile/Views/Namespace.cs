// Imported by Modules/PlayerProfile/Controllers/PlayerProfileChangeContent.cs and Profil/GameStatisticsAnimationController.cs, which use none of its types.
namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Views { }
