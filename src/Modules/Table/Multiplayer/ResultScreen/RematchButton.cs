/*
 * Drives the rematch button on the multiplayer result screen. A click requests a rematch when the
 * player's Galsaro covers the table cost; otherwise it raises the not-enough-currency signal with
 * the owned and required amounts. Injected signals report that the opponent left, that the
 * opponent asked for a rematch or that the rematch succeeded, and these handlers share the
 * rematchDeclared flag and the blink tween. Requesting a rematch, or receiving a request, starts
 * an endless alpha blink. The opponent leaving or the rematch succeeding stops the blink and greys
 * out the button.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.QuickOffer;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class RematchButton : StrangeBehaviour, IButtonActive
{
    [SerializeField]
    private Text ButtonText;

    [SerializeField]
    private VocabularyTextSetter ButtonTextSetter;

    [SerializeField]
    private Image icon;

    [Inject]
    public RematchRequestedSignal RematchRequestedSignal { get; set; }

    [Inject]
    public OpponentLeftTableSignal OpponentLeftTableSignal { get; set; }

    [Inject]
    public RematchSuccededSignal RematchSuccededSignal { get; set; }

    [Inject]
    public OpponentRequestedRematchSignal OpponentRequestedRematchSignal { get; set; }

    [Inject]
    public GameResultsModel GameResultsModel { get; set; }

    [Inject]
    public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

    [Inject]
    public TableConnectionModel TableConnectionModel { get; set; }

    [Inject]
    public PlayerGamestateModel PlayerGamestateModel { get; set; }

    [Inject]
    public NotHaveEnoughtGCSignal NotHaveEnoughtGCSignal { get; set; }

    /// <summary>
    /// Looping fade started by PlayBlink, kept so OnDestroy can kill it when the button goes away.
    /// </summary>
    private Tween tweenAlpha;

    /// <summary>
    /// Set once the opponent has asked for a rematch, so ProceedToRematch does not overwrite the
    /// label with the invitation-sent text.
    /// </summary>
    private bool rematchDeclared;

    public RematchButton() : base()
    {
        // Created in the constructor so IsActive exists, and starts true, before injection or any
        // listener reads it.
        this.IsActive = new NotifiableValue<bool>(true);
    }

    public NotifiableValue<bool> IsActive { get; set; }

    /// <summary>
    /// Runs after injection, so the signals are filled in before listeners are added; OnDestroy
    /// removes the same three.
    /// </summary>
    [PostConstruct]
    public void Init()
    {
        this.OpponentLeftTableSignal.AddListener(this.OnOpponentLeftTable);
        this.RematchSuccededSignal.AddListener(this.OnRematchSucceded);
        this.OpponentRequestedRematchSignal.AddListener(this.OnOpponentRequestedRematch);
    }

    protected override void Start()
    {
        base.Start();

        this.ButtonTextSetter.Set("IDS_REMATCH", null);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Each signal is null-checked because OnDestroy can run on an instance whose properties
        // were never injected.
        if (this.OpponentLeftTableSignal != null)
        {
            this.OpponentLeftTableSignal.RemoveListener(this.OnOpponentLeftTable);
        }

        if (this.RematchSuccededSignal != null)
        {
            this.RematchSuccededSignal.RemoveListener(this.OnRematchSucceded);
        }

        if (this.OpponentRequestedRematchSignal != null)
        {
            this.OpponentRequestedRematchSignal.RemoveListener(this.OnOpponentRequestedRematch);
        }

        if (this.tweenAlpha != null)
        {
            this.tweenAlpha.Kill();
        }
    }

    /// <summary>
    /// Example: with 400 Galsaro and a table cost of 500 the check fails, and the offer is
    /// dispatched with ownedValue 400 and requiredValue 500.
    /// </summary>
    public void OnClick()
    {
        if (this.PlayerHasEnoughGalsaro())
        {
            this.ProceedToRematch();
        }
        else
        {
            this.ProceedToQuickGalsaroOffer();
        }
    }

    private bool PlayerHasEnoughGalsaro()
    {
        long playerGalsaro = this.PlayerGamestateModel.PlayerInventoryModel.Galsaro.Value;
        int rematchCost = this.TableConnectionModel.TableConfig.Cost;

        // Equal amounts pass, so a player holding exactly the cost can rematch.
        return playerGalsaro >= rematchCost;
    }

    private void ProceedToRematch()
    {
        this.PlayButtonClickSoundSignal.Dispatch();
        this.RematchRequestedSignal.Dispatch();

        this.IsActive.Value = false;

        // When the opponent asked first, the label is left as it was and only the blink runs.
        if (!this.rematchDeclared)
        {
            this.ButtonTextSetter.Set("IDS_REMATCH_INVITATION_SEND", null);
        }

        this.PlayBlink();
    }

    private void ProceedToQuickGalsaroOffer()
    {
        NotEnoughResourcesVO signalValue = new NotEnoughResourcesVO();
        signalValue.ownedValue = (int)this.PlayerGamestateModel.PlayerInventoryModel.Galsaro.Value;
        signalValue.requiredValue = this.TableConnectionModel.TableConfig.Cost;
        signalValue.currency = CurrencyType.GALSARO;

        this.NotHaveEnoughtGCSignal.Dispatch(signalValue);
    }

    public void OnOpponentLeftTable()
    {
        // Unity overloads == so that a destroyed component compares equal to null; the guard skips
        // signals that arrive after the button was destroyed.
        if (this == null)
        {
            return;
        }

        this.IsActive.Value = false;
        this.StopBlink();
    }

    public void OnOpponentRequestedRematch()
    {
        if (this == null)
        {
            return;
        }

        this.rematchDeclared = true;
        this.PlayBlink();
    }

    public void OnRematchSucceded()
    {
        if (this == null)
        {
            return;
        }

        this.IsActive.Value = false;
        this.StopBlink();
    }

    private void PlayBlink()
    {
        Image buttonImage = this.GetComponent<Image>();
        // Fades the button image to half alpha over 0.5 s and back, endlessly (-1 loops, yoyo).
        // The image is set as the tween target so StopBlink can kill the tween by target. If the
        // blink starts twice, for example when the opponent asks and then the player clicks, both
        // tweens share that target and both are killed.
        this.tweenAlpha = buttonImage.DOFade(0.5f, 0.5f).SetTarget(buttonImage).SetLoops(-1, LoopType.Yoyo);
    }

    private void StopBlink()
    {
        Image buttonImage = this.GetComponent<Image>();

        if (this.tweenAlpha != null)
        {
            DOTween.Kill(buttonImage);
        }

        // Leaves the button grey (161 of 255 per channel) and opaque, with the label and icon at
        // alpha 0.2, so it reads as disabled once the blink stops.
        buttonImage.color = new Color(161.0f / 255.0f, 161.0f / 255.0f, 161.0f / 255.0f, 1f);

        Color tmp = this.ButtonText.color;
        tmp.a = 0.2f;
        this.ButtonText.color = tmp;

        tmp = this.icon.color;
        tmp.a = 0.2f;
        this.icon.color = tmp;
    }
}
}
