/*
 * Holds the viewer and selected user ids, the tab and the game type for a profile screen, plus two
 * observable profile models. Loaded profiles arrive through LoadedPlayerProfileSignal. The one for
 * the selected user goes to PlayerProfileModel and the one for the viewer goes to
 * SecondaryPlayerProfileModel, each after its avatar load has been started. SetUsersID has to be
 * called before the matching profile arrives, otherwise that profile is ignored.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
  public class PlayerProfileModelController : StrangeBehaviour, IForceInject
  {
    public int MyUserID;
    public int SelectedUserID;
    public GameTypes CurrentGameType;
    public PROFIL_TAB_TYPE Card;

    [Inject]
    public LoadedPlayerProfileSignal LoadedPlayerProfileSignal { get; set; }

    [Inject]
    public BilliardsAssetManager AssetManager { get; set; }

    public bool IsMyProfile
    {
      get
      {
        return MyUserID == SelectedUserID;
      }
    }

    /// <summary>
    /// This only stores the values; it raises no notification and loads nothing.
    /// </summary>
    public void SetUsersID(int MyUserID, int SelectedUserID, PROFIL_TAB_TYPE Card, GameTypes gameType)
    {
      this.MyUserID = MyUserID;
      this.SelectedUserID = SelectedUserID;
      this.Card = Card;
      this.CurrentGameType = gameType;
    }

    public NotifiableValue<PlayerProfileModel> SecondaryPlayerProfileModel = new NotifiableValue<PlayerProfileModel>(null);

    public NotifiableValue<PlayerProfileModel> PlayerProfileModel = new NotifiableValue<PlayerProfileModel>(null);

    protected override void Start()
    {
      base.Start();
      this.LoadedPlayerProfileSignal.AddListener(UpdatePlayerProfileModel);
    }

    protected override void OnDestroy()
    {
      this.LoadedPlayerProfileSignal.RemoveListener(UpdatePlayerProfileModel);
      base.OnDestroy();
    }

    private void UpdatePlayerProfileModel(PlayerProfileModel model)
    {
      // The selected user is checked first, so on one's own profile (both ids equal) only
      // PlayerProfileModel is filled and SecondaryPlayerProfileModel stays unchanged. Profiles
      // matching neither id are ignored.
      if (model.UserID == SelectedUserID)
      {
        // The avatar holder is reset before Value is set, so the listeners notified next see a
        // fresh, empty texture holder.
        LoadAvatar(model);
        PlayerProfileModel.Value = model;
      }

      else if (model.UserID == MyUserID)
      {
        LoadAvatar(model);
        SecondaryPlayerProfileModel.Value = model;
      }
    }

    private void LoadAvatar(PlayerProfileModel model)
    {
      // Replaces any previous texture holder with an empty one, which the callback fills later.
      model.AvatarTexture = new NotifiableValue<UnityEngine.Texture>(null);
      // Coroutines cannot start on an inactive object, so on a hidden screen the avatar stays
      // null.
      if (gameObject.activeInHierarchy)
        StartCoroutine(AssetManager.GetAvatar(model.UserID, model.AvatarUrl, t => { model.AvatarTexture.Value = t; }));
    }
  }
}
