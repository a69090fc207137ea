/*
 * Switches the settings window between a main tab and a social tab, each a content panel paired
 * with a Toggle. A toggle change fades its panel in or out with a DOTween tween on the panel's
 * CanvasGroup, and the shown tab's toggle is made non-interactable so clicking it again cannot
 * turn it off.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsTabSwitcher : StrangeBehaviour
    {
        #region Field Declarations

        [SerializeField]
        private GameObject mainContent, socialContent;

        [SerializeField]
        private Toggle mainToggle, socialToggle;

        #endregion Field Declarations

        #region Unity Methods

        protected override void Start()
        {
            base.Start();
            socialContent.SetActive(false);
            mainToggle.onValueChanged.AddListener(onMainChanged);
            socialToggle.onValueChanged.AddListener(onSocialChanged);
            // Sets the starting state by hand: main shown and locked, social hidden; social is
            // already inactive, so its fade-out only brings its alpha to 0.
            onMainChanged(true);
            onSocialChanged(false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            mainToggle.onValueChanged.RemoveListener(onMainChanged);
            socialToggle.onValueChanged.RemoveListener(onSocialChanged);
        }
        #endregion Unity Methods

        #region Private Methods

        private void onSocialChanged(bool arg0)
        {
            socialToggle.interactable = !arg0;
            showHidePanel(socialContent, arg0);
        }

        private void onMainChanged(bool arg0)
        {
            mainToggle.interactable = !arg0;
            showHidePanel(mainContent, arg0);
        }

        private void showHidePanel(GameObject panel, bool showHide)
        {
            CanvasGroup group = panel.GetComponent<CanvasGroup>();
            // Killing the panel's running tweens first stops a pending fade-out from deactivating
            // a panel that is being shown again.
            DOTween.Kill(group);
            if (showHide)
            {
                panel.SetActive(showHide);
                // The fade-in waits 0.2 s, the length of a fade-out, so the old tab has faded
                // before the new one appears; a hidden panel is deactivated only once its fade-out
                // completes.
                DOTween.To(() => group.alpha, x => group.alpha = x, 1f, .2f).SetDelay(.2f).SetTarget(group);
            }
            else
            {
                DOTween.To(() => group.alpha, x => group.alpha = x, 0f, .2f).
                    OnComplete(() =>
                    {
                        panel.SetActive(showHide);
                    }).SetTarget(group);
            }
        }

        #endregion Private Methods
    }
}
