/*
 * Swaps the profile panel's single content child whenever the selected profile model changes,
 * choosing a prefab by the model's current tab. Each swap fades the content CanvasGroup to
 * transparent and dispatches ProfileContentChange. When that fade completes, it destroys the old
 * children, instantiates and injects the new prefab, hands it the model data and fades back in.
 * Start caches the CanvasGroup the fades use, so it has to run before any change arrives;
 * OnDestroy removes the model subscription. After each change the tab toggle matching the card is
 * forced on.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Views;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
  public class PlayerProfileChangeContent : StrangeBehaviour
  {
    [SerializeField]
    private PlayerProfileModelController Model;

    [SerializeField]
    public GameObject Loading;
    [SerializeField]
    public GameObject MyProfile;
    [SerializeField]
    public GameObject Achievements;
    [SerializeField]
    public GameObject MyCues;
    [SerializeField]
    public GameObject Comparision;

    [SerializeField]
    private GameObject Content;

    private CanvasGroup CanvasGroupContent;

    [Inject]
    public IInjector Injector { get; set; }

    [Inject]
    public ProfileContentChange ProfileContentChange { get; set; }

    protected override void Start()
    {
      base.Start();
      // With this subscription, every reload of the selected player's profile rebuilds whichever
      // tab is current.
      Model.PlayerProfileModel.ValueChanged += OnModelChanged;

      CanvasGroupContent = Content.GetComponent<CanvasGroup>();
    }

    protected override void OnDestroy()
    {
      Model.PlayerProfileModel.ValueChanged -= OnModelChanged;
      base.OnDestroy();
    }

    private void OnModelChanged()
    {
      if (Model.Card == PROFIL_TAB_TYPE.Profile)
        PrepareMyProfile(true);
      else if (Model.Card == PROFIL_TAB_TYPE.Achievements)
        PrepareAchievements(true);
      else if (Model.Card == PROFIL_TAB_TYPE.MyCues)
      {
        // The cues tab is only built for the viewer's own profile; for another player the current
        // content stays as it is.
        if (Model.MyUserID == Model.SelectedUserID)
          PrepareMyCues(true);
      }

      else if (Model.Card == PROFIL_TAB_TYPE.Comparision)
      {
        // Comparison needs two different players, so on one's own profile the card falls back to
        // Profile, and the toggle code below then follows Profile too.
        if (Model.MyUserID != Model.SelectedUserID)
          PrepareComparision(true);
        else
        {
          Model.Card = PROFIL_TAB_TYPE.Profile;
          PrepareMyProfile(true);
        }
      }

      // Toggles are indexed by the card's enum value, including inactive ones, so child toggle
      // order must match PROFIL_TAB_TYPE; for example, a card value of 2 turns on the third toggle
      // found.
      Toggle[] toogles = GetComponentsInChildren<Toggle>(true);
      // Every toggle in the chosen toggle's group is switched off first, so after the next two
      // lines only the chosen one is on.
      toogles[(int)Model.Card].group.SetAllTogglesOff();
      toogles[(int)Model.Card].gameObject.SetActive(true);
      toogles[(int)Model.Card].isOn = (true);

    }



    private void RemoveAllContentChildrens()
    {
      // Walks the children from last to first and destroys each one.
      for (int i = Content.transform.childCount - 1; i >= 0; i--)
      {
        GameObject.Destroy(Content.transform.GetChild(i).gameObject);
      }
    }

    private GameObject CreateAndInjectContent(GameObject prefab)
    {
      GameObject content = GameObject.Instantiate(prefab);

      // Passing false keeps the prefab's local layout relative to Content instead of preserving
      // its world position.
      content.transform.SetParent(Content.transform, false);
      // Hands the new instance and the injector to the helper that injects it and spawns its
      // sub-prefabs.
      GameObjectHelper.InjectAndSpawnSubPrefabs(content, Injector);

      content.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
      return content;
    }

    // loading section

    public void PrepareLoading()
    {
      // Loading is shown immediately, without fading out first and without dispatching
      // ProfileContentChange.
      RemoveAllContentChildrens();
      CreateAndInjectContent(Loading);
      AnimationIn();
    }

    //MyProfile

    public void PrepareMyProfile(bool active)
    {
      // When active is false the method does nothing.
      if (active)
        AnimationOut().OnComplete(() =>
        {
          // This runs only once the fade-out has finished, so the old content is destroyed while
          // invisible.
          RemoveAllContentChildrens();

          GameObject profileObj = CreateAndInjectContent(MyProfile);
          // Both statistics components get the same NotifiableValue, so they react to later model
          // changes on their own.
          profileObj.GetComponent<PlayerStatisticController>().Model = Model.PlayerProfileModel;

          GameStatisticsAnimationController gameStatisticsAnimationController = profileObj.GetComponent<GameStatisticsAnimationController>();
          gameStatisticsAnimationController.Model = Model.PlayerProfileModel;
          // The game type is set here synchronously, before the new component's Start runs and
          // does its first render.
          gameStatisticsAnimationController.SetCurrentGrame(Model.CurrentGameType);

          AnimationIn();
        });
    }

    //Achievements

    public void PrepareAchievements(bool active)
    {
      if (active)
        AnimationOut().OnComplete(() =>
        {
          RemoveAllContentChildrens();

          GameObject achievementsGameObject = CreateAndInjectContent(Achievements);
          AchievementsController achievementsController = achievementsGameObject.GetComponent<AchievementsController>();
          // The achievements controller and the game selector inside it both get the current game
          // type.
          achievementsController.PlayerProfile = Model.PlayerProfileModel;
          achievementsController.GameType = Model.CurrentGameType;
          achievementsGameObject.GetComponentInChildren<AchievementsGameSelector>().SetCurrentGame(Model.CurrentGameType);

          AnimationIn();
        });
    }

    // MyCues

    public void PrepareMyCues(bool active)
    {
      if (active)
        AnimationOut().OnComplete(() =>
        {
          RemoveAllContentChildrens();
          CreateAndInjectContent(MyCues);

          AnimationIn();
        });
    }

    

    // Comparision

    public void PrepareComparision(bool active)
    {
      if (active)
        AnimationOut().OnComplete(() =>
        {
          RemoveAllContentChildrens();
          GameObject comparisionObj = CreateAndInjectContent(Comparision);
          // The comparison view receives the whole model controller, not just PlayerProfileModel.
          comparisionObj.GetComponent<ComparisionPlayersController>().Model = Model;
          AnimationIn();
        });
    }

    Tweener AnimationIn(float time = 0.3f)
    {
      DOTween.Kill(CanvasGroupContent);
      // Tweens alpha from its current value to 1 over time seconds, 0.3 by default.
      return DOTween.To(
        () => CanvasGroupContent.alpha,
        x => CanvasGroupContent.alpha = x,
        1.0f, time);
    }

    Tweener AnimationOut(float time = 0.3f)
    {
      // Dispatching before the fade means listeners such as the screenshot replacer react at the
      // start of every tab swap.
      ProfileContentChange.Dispatch();
      DOTween.Kill(CanvasGroupContent);
      return DOTween.To(
        () => CanvasGroupContent.alpha,
        x => CanvasGroupContent.alpha = x,
        0.0f, time);
    }
  }
}
