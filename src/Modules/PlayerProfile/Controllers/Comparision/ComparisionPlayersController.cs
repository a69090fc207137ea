/*
 * Hands one PlayerProfileModelController to the parts of the comparison screen. The selected
 * player's profile goes to one statistic view and to the animation controller, and the secondary
 * profile goes to the other view. The whole controller goes to the statistics comparison, and the
 * animation also receives the current game type.
 */
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
  public class ComparisionPlayersController : MonoBehaviour
  {
    [SerializeField]
    private PlayerStatisticController selectedPlayerStatistic;
    [SerializeField]
    private PlayerStatisticController myPlayerStatistic;
    [SerializeField]
    private GameStatisticsAnimationController gameStatisticsAnimation;
    [SerializeField]
    private ComaprisionStatisticController comaprisionStatistic;

    public PlayerProfileModelController Model
    {
      set
      {
        selectedPlayerStatistic.Model = value.PlayerProfileModel;
        myPlayerStatistic.Model = value.SecondaryPlayerProfileModel;
        gameStatisticsAnimation.Model = value.PlayerProfileModel;
        gameStatisticsAnimation.SetCurrentGrame(value.CurrentGameType);
        comaprisionStatistic.Model = value;
      }
    }
  }
}
