/*
 * Plays the lobby intro and the login cross-fades. Unlike the login-screen animation, Open always
 * runs its intro, and both logo fades use animationTime. The login status handler swaps the login
 * buttons for the indicator when logged in, swaps them back when logged out, and also fades the
 * logos. OnDestroy kills the canvas group tweens and the logo fades, which are targeted at this
 * component.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.StateAnimation
{
    public class LobbyStateAnimation : StrangeBehaviour, IStateAnimation
    {
        [Inject]
        public LoginModel LoginModel { get; set; }

        [SerializeField]
        private CanvasGroup LoginButtonsContent;
        [SerializeField]
        private CanvasGroup IndicatorContent;
        [SerializeField]
        private RectTransform Logo;
        [SerializeField]
        private RectTransform GarvoTiaLogo;

        private float animationTime = 1f;

        protected override void Start()
        {
            base.Start();
            LoginModel.IsLoggedIn.ValueChanged += OnLoggedIn;
        }

        protected override void OnDestroy()
        {
            LoginButtonsContent.DOKill(false);
            IndicatorContent.DOKill(false);
            this.DOKill(false);
            LoginModel.IsLoggedIn.ValueChanged -= OnLoggedIn;
            
            base.OnDestroy();
        }

        private void OnLoggedIn()
        {
            // Activating before the fade-in and deactivating only after the fade-out completes
            // keeps the indicator visible for the whole cross-fade.
            if (LoginModel.IsLoggedIn)
            {
                IndicatorContent.gameObject.SetActive(true);
            }

            LoginButtonsContent.DOFade(LoginModel.IsLoggedIn ? 0 : 1, animationTime);
            IndicatorContent.DOFade(LoginModel.IsLoggedIn ? 1 : 0, animationTime).OnComplete(() =>
            {
                if (!LoginModel.IsLoggedIn)
                {
                    IndicatorContent.gameObject.SetActive(false);
                }
            });
            FadeOutLogos();
        }

        public void Open()
        {
            // Alpha is reset to 0 first so the buttons fade in from invisible each time Open runs;
            // meanwhile the logo moves up to y 450 while shrinking to 0.08 scale.
            LoginButtonsContent.alpha = 0;
            IndicatorContent.gameObject.SetActive(false);

            LoginButtonsContent.DOFade(1, animationTime);
            LoginButtonsContent.GetComponent<RectTransform>().DOAnchorPosY(-75, animationTime).SetEase(Ease.InOutCubic);

            Logo.DOAnchorPosY(450, 1).SetEase(Ease.InOutCubic);
            Logo.DOScale(0.08f, animationTime);

            GarvoTiaLogo.DOAnchorPosY(-650, animationTime);
        }

        public void Close()
        {
            LoginButtonsContent.DOFade(0, animationTime);
            IndicatorContent.DOFade(0, animationTime).OnComplete(() => IndicatorContent.gameObject.SetActive(false));
            FadeOutLogos();
        }

        private void FadeOutLogos()
        {
            // Reads the Image on Logo itself; the tweens target this component so OnDestroy's
            // DOKill stops them.
            Logo.GetComponent<Image>().DOFade(0, animationTime).SetTarget(this);
            GarvoTiaLogo.GetComponent<Image>().DOFade(0, animationTime).SetTarget(this);
        }
    }
}
