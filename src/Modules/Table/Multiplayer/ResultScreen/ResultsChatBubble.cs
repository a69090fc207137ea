/*
 * Animated speech bubble on the result screen that starts hidden at half scale and zero alpha,
 * while Show and Hide tween its fade and scale over 0.3 s in opposite directions.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

public class ResultsChatBubble : StrangeBehaviour
{
    [SerializeField]
    private VocabularyTextSetter textField;

    [SerializeField]
    private CanvasGroup canvasGroup;
    
    protected override void Start()
    {
        base.Start();
        this.transform.localScale = new Vector3(.5f, .5f, .5f);
        this.canvasGroup.alpha = 0;
    }

    protected override void OnDestroy()
    {
        // Kills the canvas-group fade tweens so that a fade in flight does not touch the group
        // after destruction.
        this.canvasGroup.DOKill();
        base.OnDestroy();
    }

    public void Show()
    {
        this.canvasGroup.DOFade(1, 0.3f);
        this.transform.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }

    public void Hide()
    {
        this.canvasGroup.DOFade(0, 0.3f);
        this.transform.DOScale(0.5f, 0.3f).SetEase(Ease.InBounce);
    }

    /// <summary>
    /// The argument is stored as a vocabulary key (IDS), and the controller passes keys such as the
    /// rematch declaration.
    /// </summary>
    public void SetText(string text)
    {
        this.textField.IDS = text;
    }
}
}
