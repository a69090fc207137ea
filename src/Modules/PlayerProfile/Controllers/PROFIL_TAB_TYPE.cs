/*
 * The four tabs a player profile screen can show.
 */
namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
  public enum PROFIL_TAB_TYPE
  {
    Profile,
    Achievements,
    MyCues,
    Comparision
  }
}
