/*
 * Shared base for top-bar pieces. It finds an IInOutAnimation and an AppStateAnimationController
 * on the same object and asks the controller to refresh whenever all windows close. If a subclass
 * supplies a signal, it animates in on true and out on false at fast speed.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.signal.impl;

public class TopBarInOutAnimationController : StrangeBehaviour
{
    [Inject]
    public AllWindowClosedSignal AllWindowClosedSignal { get; set; }

    protected IInOutAnimation topbarAnimation;
    protected AppStateAnimationController animationController;

    /// <summary>
    /// Null here, so the base class alone subscribes only to AllWindowClosedSignal; subclasses
    /// return their injected signal.
    /// </summary>
    protected virtual Signal<bool> TopBarUpdateSignal { get { return null; } }

    protected override void Start()
    {
        base.Start();
        topbarAnimation = GetComponent<IInOutAnimation>();
        animationController = GetComponent<AppStateAnimationController>();
        AllWindowClosedSignal.AddListener(OnAllWindowsClosed);
        // Checked again in OnDestroy so the removal matches the subscription.
        if(TopBarUpdateSignal != null)
        {
            TopBarUpdateSignal.AddListener(OnUpdate);
        }
    }

    protected override void OnDestroy()
    {
        AllWindowClosedSignal.RemoveListener(OnAllWindowsClosed);
        if (TopBarUpdateSignal != null)
        {
            TopBarUpdateSignal.RemoveListener(OnUpdate);
        }
        base.OnDestroy();
    }

    protected virtual void OnAllWindowsClosed()
    {
        animationController.UpdateAnimationState();
    }

    protected virtual void OnUpdate(bool state)
    {
        if(state)
        {
            topbarAnimation.AnimateIn(WindowAnimationModel.AnimationSpeed.Fast);
        }
        else
        {
            topbarAnimation.AnimateOut(WindowAnimationModel.AnimationSpeed.Fast);
        }
    }
}
