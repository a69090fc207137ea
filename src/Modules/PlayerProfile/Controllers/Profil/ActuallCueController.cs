/*
 * Shows the selected player's current cue. It reads the profile model from the nearest parent
 * PlayerProfileModelController, looks up the cue's shop item, and fills the name, the preview and
 * the three bonus texts. It refreshes once at Start and again on each model change, and does
 * nothing while the model is null.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
  public class ActuallCueController : StrangeBehaviour
  {
    [SerializeField]
    private VocabularyTextSetter CueName;
    [SerializeField]
    private Text Power;
    [SerializeField]
    private Text Spin;
    [SerializeField]
    private Text Ruler;
    [SerializeField]
    private CueChanger CueChanger;

    private NotifiableValue<PlayerProfileModel> model;

    [Inject]
    public ShopModel ShopModel { get; set; }

    protected override void Start()
    {
      base.Start();

      // Requires a PlayerProfileModelController on this object or a parent.
      model = GetComponentInParent<PlayerProfileModelController>().PlayerProfileModel;
      OnModelChanged();

      model.ValueChanged += OnModelChanged;
    }

    protected override void OnDestroy()
    {
      if (model != null)
        model.ValueChanged -= OnModelChanged;
      base.OnDestroy();
    }

    private void OnModelChanged()
    {
      if (model.Value != null)
      {
        // The cue id stored in the profile is resolved through the shop catalogue.
        ShopCueItemVO cue = ShopModel.cueShopItemsModel.Get(model.Value.ActuallCue);
        CueChanger.SetCue(cue);
        CueName.IDS = cue.Name;
        Power.text = PrepareStatisticText(cue.PowerBonus);
        Spin.text = PrepareStatisticText(cue.SpinBonus);
        Ruler.text = PrepareStatisticText(cue.RulerBonus);
      }

    }

    private string PrepareStatisticText(double value)
    {
      // Bonuses are fractions shown as percentages, so 0.25 becomes "25%"; the number is formatted
      // by default ToString with no rounding.
      return (value * 100).ToString() + "%";
    }
  }
}
