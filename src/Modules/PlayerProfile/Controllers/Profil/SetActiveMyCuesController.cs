/*
 * Turns on the Toggle on its own object whenever OpenMyCuesInPlayerProfileSignal fires, so the
 * dispatch selects this toggle through its normal toggle handling. The Toggle is cached in Start,
 * so it has to be on the same object.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
  public class SetActiveMyCuesController : StrangeBehaviour
  {
    [Inject]
    public OpenMyCuesInPlayerProfileSignal OpenMyCuesInPlayerProfileSignal { get; set; }

    private Toggle Toggle;

    protected override void Start()
    {
      base.Start();
      Toggle = GetComponent<Toggle>();
      OpenMyCuesInPlayerProfileSignal.AddListener(OnOpenMyCues);
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      OpenMyCuesInPlayerProfileSignal.RemoveListener(OnOpenMyCues);
    }

    private void OnOpenMyCues()
    {
      Toggle.isOn = true;
    }
    
  }
}
