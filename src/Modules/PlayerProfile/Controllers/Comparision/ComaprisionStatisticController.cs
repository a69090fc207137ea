/*
 * Shows the secondary player's statistics for the currently picked game type. Setting Model takes
 * the model's current game type and subscribes to changes of the secondary profile. Each such
 * change redraws the statistics when a profile is present. A game type switch only stores the new
 * type, so it appears on the next profile change or on an explicit UpdateModel call.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
  public class ComaprisionStatisticController : MonoBehaviour
  {
    [SerializeField]
    private GameStatisticsController secondaryStatistics;
    [SerializeField]
    private ProfileGameSwitcher profileGameSwitcher;

    private PlayerProfileModelController model;
    private GameTypes gameType;

    public PlayerProfileModelController Model
    {
      set
      {
        model = value;
        gameType = value.CurrentGameType;
        model.SecondaryPlayerProfileModel.ValueChanged += UpdateModel;
      }
    }

    void Start()
    {
      profileGameSwitcher.GameTypeChanged += OnGameTypeChanged;
    }

    void OnDestroy()
    {
      profileGameSwitcher.GameTypeChanged -= OnGameTypeChanged;
      model.SecondaryPlayerProfileModel.ValueChanged -= UpdateModel;
    }

    public void UpdateModel()
    {
      if (model.SecondaryPlayerProfileModel.Value != null)
      {
        secondaryStatistics.UpdateValues(gameType, model.SecondaryPlayerProfileModel.Value);
      }
    }

    private void OnGameTypeChanged(GameTypes newGameType)
    {
      gameType = newGameType;
    }
  }
}
