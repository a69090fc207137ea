/*
 * Fills a player profile statistics panel from an observable profile model. Assigning Model
 * renders the current value at once, and Start subscribes so later value changes redraw the ID,
 * nick, coin texts, flag and avatar. The avatar also redraws on the profile's own AvatarTexture
 * notifications. OnDestroy detaches both handlers.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
  public class PlayerStatisticController : MonoBehaviour
  {
    private NotifiableValue<PlayerProfileModel> model;

    [SerializeField]
    private VocabularyTextSetter Nick;
    [SerializeField]
    private Text Galsaro;
    [SerializeField]
    private Text TotalWinnings;
    [SerializeField]
    private AvatarRawImage Avatar;
    [SerializeField]
    private Text ID;
    [SerializeField]
    private FlagImageController Flag;

    /// <summary>
    /// A null holder is stored without rendering. Model must be set before Start runs, because
    /// Start subscribes through the stored holder.
    /// </summary>
    public NotifiableValue<PlayerProfileModel> Model
    {
      set
      {
        model = value;
        if (model != null)
        {
          OnModelChanged();
        }
      }
    }

    void Start()
    {
      model.ValueChanged += OnModelChanged;
    }

    void OnDestroy()
    {
      if (model.Value != null)
      {
        model.Value.AvatarTexture.ValueChanged -= OnAvatarChanged;
      }
      model.ValueChanged -= OnModelChanged;
    }

    private void OnModelChanged()
    {
      // ID and Galsaro are optional and are skipped when unassigned in the inspector. Nick, Flag
      // and TotalWinnings are used without a null check.
      if (model.Value != null)
      {

        model.Value.AvatarTexture.ValueChanged += OnAvatarChanged;
        OnAvatarChanged();

        if (ID != null)
        {
          ID.text = "ID: " + model.Value.UserID.ToString();
        }

        Nick.IDS = model.Value.Nick;
        if (Galsaro != null)
        {
          Galsaro.text = GalsaroHelpers.RealGalsaroWithFormat(model.Value.Coins);
        }
        SetTotalWonGalsaro();
        Flag.SetFlag(model.Value.Country);  
      }
    }

    private void SetTotalWonGalsaro()
    {
      int tWCoins = model.Value.TotalWonCoins;
      string totalWonText = GetTotalWonText(tWCoins);

      // A ComparisonValueHolder on the same object receives both the raw count and its text.
      // Without one, the text is written straight to the label.
      ComparisonValueHolder comparisonValueHolder = TotalWinnings.GetComponent<ComparisonValueHolder>();
      if (comparisonValueHolder != null)
      {
        comparisonValueHolder.SetValue(tWCoins, totalWonText);
      }
      else
      {
        TotalWinnings.text = totalWonText;
      }
    }

    private static string GetTotalWonText(int galsaro)
    {
      string totalWonText;
      // An amount whose real value reaches one billion uses the shorthand form; smaller amounts
      // use the full format.
      if (GalsaroHelpers.RealGalsaroValue(galsaro) >= 1000000000L)
      {
        totalWonText = GalsaroHelpers.RealGalsaroShorthand(galsaro);
      }
      else
      {
        totalWonText = GalsaroHelpers.RealGalsaroWithFormat(galsaro);
      }
      return totalWonText;
    }

    private void OnAvatarChanged()
    {
      // A null texture leaves the previously shown avatar in place.
      if (model.Value.AvatarTexture.Value != null)
      {
        Avatar.SetCenterTexture(model.Value.AvatarTexture.Value);
      }
    }
  }
}
