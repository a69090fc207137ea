/*
 * Animates the statistics panel in and out and refreshes it through GameStatisticsController. On
 * Start it fills the view, hides the listed CanvasGroups instantly, then fades them in through a
 * zero-delay call. Each model change, or game switch from an optional ProfileGameSwitcher, fades
 * out, waits the same time, re-renders with the current game type and fades back in.
 * SetCurrentGrame and Model have to be set before Start so the first render uses them.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Game.Component;
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Views;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
  public class GameStatisticsAnimationController : StrangeBehaviour
  {
    [SerializeField]
    private float AnimationTime = 0.5f;
    [SerializeField]
    private float AnimationDelayBetweenElements = 0.1f;

    [SerializeField]
    private GameStatisticsController GameStatisticsController;
    [SerializeField]
    private List<AnimationCanvasGroupController> CanvasGroupToAnimation;

    [SerializeField]
    private GameObject SwipeController;
    [SerializeField]
    private ComaprisionStatisticController ComaprisionStatisticController;

    /// <summary>
    /// Assigned from outside before Start; Start and OnDestroy use it without a null check.
    /// </summary>
    public NotifiableValue<PlayerProfileModel> Model;
    private GameTypes gameType;

    private ProfileGameSwitcher profileGameSwitcher;

    protected override void Start()
    {
      base.Start();
      profileGameSwitcher = SwipeController.GetComponentInChildren<ProfileGameSwitcher>();
      if (profileGameSwitcher != null)
      {
        profileGameSwitcher.GameTypeChanged += onGameTypeChanged;
      }

      UpdateView();
      Model.ValueChanged += OnModelChanged;
      // A time of zero hides every group instantly.
      AnimationOut(0.0f);
      // The fade-in is deferred through a zero-delay call instead of starting in the same call as
      // the instant hide.
      DOVirtual.DelayedCall(0, () => { AnimationIn(AnimationTime); });
    }

    protected override void OnDestroy()
    {
      if (profileGameSwitcher != null)
      {
        profileGameSwitcher.GameTypeChanged -= onGameTypeChanged;
      }
      Model.ValueChanged -= OnModelChanged;
      base.OnDestroy();
    }

    public void SetCurrentGrame(GameTypes gameType)
    {
      this.gameType = gameType;
    }

    private void OnModelChanged()
    {
      AnimateChangeValue(AnimationTime);
    }

    private void AnimationOut(float time)
    {
      for (int i = 0; i < CanvasGroupToAnimation.Count; i++)
      {
        AnimationCanvasGroupController animationCanvasGroupController = CanvasGroupToAnimation[i];
        animationCanvasGroupController.AnimationOut(time);
      }
    }

    private void AnimationIn(float time)
    {

      for (int i = 0; i < CanvasGroupToAnimation.Count; i++)
      {
        AnimationCanvasGroupController animationCanvasGroupController = CanvasGroupToAnimation[i];
        // Elements are staggered only when animating; with zero time everything appears at once.
        float deltatime = time > 0 ? AnimationDelayBetweenElements : 0.0f;
        animationCanvasGroupController.AnimationIn(time, deltatime);
        // The slider animation sits inside the loop, so it is started once per listed group.
        if (GameStatisticsController.SliderLevel)
        {
          GameStatisticsController.SliderLevel.AnimateValue(time);
        }
      }
    }

    private void AnimateChangeValue(float time)
    {
      // A null model skips the whole cycle, including the refresh after a game switch.
      if (Model.Value != null)
      {
        AnimationOut(time);

        // With AnimationTime 0.5, for example, the groups fade out over 0.5 s, the view updates at
        // 0.5 s, and they fade back in over the next 0.5 s.
        DOVirtual.DelayedCall(time, () =>
        {
          UpdateView();
          AnimationIn(time);
        });
      }
    }

    private void UpdateView()
    {
      // Unity's overloaded comparison is false once this component is destroyed, so a delayed call
      // firing after destruction leaves the view alone.
      if (this != null)
      {
        GameStatisticsController.UpdateValues(gameType, Model.Value);
        if (profileGameSwitcher != null)
        {
          // Keeps the switcher showing the game being rendered, including the initial one.
          profileGameSwitcher.SetGameType(gameType);
        }
        if (ComaprisionStatisticController)
        {
          ComaprisionStatisticController.UpdateModel();
        }
      }
    }

    private void onGameTypeChanged(GameTypes obj)
    {
      gameType = obj;
      AnimateChangeValue(AnimationTime);
    }
  }
}
