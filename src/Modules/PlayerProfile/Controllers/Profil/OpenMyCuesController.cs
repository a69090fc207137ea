/*
 * Dispatches OpenMyCuesInPlayerProfileSignal when OnClick is invoked.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
  public class OpenMyCuesController : StrangeBehaviour
  {
    [Inject]
    public OpenMyCuesInPlayerProfileSignal OpenMyCuesInPlayerProfileSignal { get; set; }

    public void OnClick()
    {
      OpenMyCuesInPlayerProfileSignal.Dispatch();
    }
  }
}
