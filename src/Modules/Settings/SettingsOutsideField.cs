/*
 * Click catcher used to close the settings. The settings-button signal toggles it between a
 * clickable, raycast-blocking state with its image faded in, and an inert state with the image
 * faded out. The close signal, and a click on the catcher itself, force the inert state. It starts
 * inert with its image disabled.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class SettingsOutsideField : StrangeBehaviour
    {
        [Inject]
        public SettingsButtonClickedSignal SettingsButtonClickedSignal { get; set; }

        [Inject]
        public CloseSettingsSignal CloseSettingsSignal { get; set; }

        private Button button;
        private CanvasGroup canvasGroup;
        private Image image;

        [PostConstruct]
        public void Init()
        {
            // Runs after injection, and components are fetched before listeners are added because
            // the handlers use them.
            GetComponents();
            AddSignalListeners();
            DeactivateClicking();
            image.enabled = false;
        }

        private void GetComponents()
        {
            button = GetComponent<Button>();
            canvasGroup = GetComponent<CanvasGroup>();
            image = GetComponent<Image>();
        }

        private void AddSignalListeners()
        {
            SettingsButtonClickedSignal.AddListener(Toggle);
            CloseSettingsSignal.AddListener(Deactivate);
        }

        public void OnClick()
        {
            CloseSettingsSignal.Dispatch();
            // Deactivate also runs through this object's own listener for the signal just
            // dispatched, so it runs twice, and the second call restarts the hide fade.
            Deactivate();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            image.DOKill();
            SettingsButtonClickedSignal.RemoveListener(Toggle);
            CloseSettingsSignal.RemoveListener(Deactivate);
        }

        private void Toggle()
        {
            button.interactable = !button.interactable;
            // Raycasts are blocked only while the button is clickable, so in the inert state
            // clicks pass through.
            canvasGroup.blocksRaycasts = button.interactable;

            if (button.interactable)
            {
                AnimateShow();
            }
            else
            {
                AnimateHide();
            }
        }

        private void Deactivate()
        {
            DeactivateClicking();
            AnimateHide();
        }

        private void DeactivateClicking()
        {
            button.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }

        private void AnimateShow()
        {
            DOTween.Kill(gameObject);

            image.enabled = true;
            // Fades to 0.552 alpha over 0.5 s.
            image.DOFade(0.552f, 0.5f);
        }

        private void AnimateHide()
        {
            DOTween.Kill(gameObject);

            // SetTarget(gameObject) lets the next Kill(gameObject) cancel this fade and its
            // OnComplete, so a show started during a hide is not switched off afterwards.
            image.DOFade(0, 0.5f).OnComplete(() =>
            {
                image.enabled = false;
            }).SetTarget(gameObject);
        }
    }
}
