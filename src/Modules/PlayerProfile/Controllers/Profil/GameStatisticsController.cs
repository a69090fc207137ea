/*
 * Writes one game type's statistics from a profile model into text fields. Win percentage, daily
 * winnings and highest break go through SetupTextField, which lets a ComparisonValueHolder on the
 * field take the numeric value instead of the text being written directly. The highest-break
 * objects are shown only for snooker.
 */
using System;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
  public class GameStatisticsController : StrangeBehaviour
  {
    [SerializeField]
    private Text GamesWon;
    [SerializeField]
    private Text CupsWon;

    [SerializeField]
    private Text WinPercentage;
    [SerializeField]
    private Text DailyWinnings;

    [SerializeField]
    private Text Level;
    [SerializeField]
    public SliderController SliderLevel;

    [SerializeField]
    private Text HighestBreak;
    [SerializeField]
    private List<GameObject> HighestBreakObject = new List<GameObject>();

    public void UpdateValues(GameTypes gameType, PlayerProfileModel Model)
    {
      PlayerProfileGameStatisticsModel statistrics = Model.gamesStatistics[gameType];

      if (SliderLevel != null) {
        SliderLevel.UpdateSlider(gameType, statistrics.Xp, statistrics.Level);
      }
      SetHighestBreak(Model);
      GamesWon.text = ValueOfValue(statistrics.GamesWon, statistrics.GamesPlayed);
      CupsWon.text = ValueOfValue(statistrics.CupsWon, statistrics.CupsPlayed);
      SetWinPercentage(statistrics);
      SetDailyWinnings(statistrics);
      Level.text = statistrics.Level.ToString();
      foreach (var highestBreakObject in HighestBreakObject)
      {
        highestBreakObject.SetActive(gameType == GameTypes.Snooker);
      }
    }

    private void SetHighestBreak(PlayerProfileModel Model)
    {
      // The highest break is read from the profile as a whole, not from the per-game statistics.
      string valueString = Model.HighestBreak.ToString();
      SetupTextField(HighestBreak, Model.HighestBreak, valueString);
    }
   
    private void SetWinPercentage(PlayerProfileGameStatisticsModel statistics)
    {
      // For example, 7 won of 9 played gives 77.777…, which is rounded below to 77.8 and shown as
      // "77.8%". With no games played the result is 0 instead of a division by zero.
      float wp = statistics.GamesPlayed > 0 ? (float)statistics.GamesWon / (float)statistics.GamesPlayed * 100 : 0;
      wp = (float)Math.Round(wp, 1);

      string wpString = wp.ToString() + "%";
      SetupTextField(WinPercentage, wp, wpString);
    }

    private void SetDailyWinnings(PlayerProfileGameStatisticsModel statistics)
    {
      string stringValue = GalsaroHelpers.RealGalsaroWithFormat(statistics.DailyWinnings);
      SetupTextField(DailyWinnings, statistics.DailyWinnings, stringValue);
    }

    private void SetupTextField(Text text, float value, string valueString)
    {
      // When a holder is present it receives both the raw number and the string, and the text is
      // not written here.
      ComparisonValueHolder comparisonValueHolder = text.GetComponent<ComparisonValueHolder>();
      if (comparisonValueHolder != null)
      {
        comparisonValueHolder.SetValue(value, valueString);
      }
      else
      {
        text.text = valueString;
      }
    }

    private string ValueOfValue(int a, int b)
    {
      // For example, 12 won of 20 gives "12 / 20".
      return a.ToString() + " / " + b.ToString();
    }
  }
}
