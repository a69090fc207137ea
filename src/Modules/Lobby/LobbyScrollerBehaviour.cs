/*
 * After layout, decides whether the horizontal lobby scroller is needed, disabling it when the
 * content is narrower than the view.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class LobbyScrollerBehaviour : StrangeBehaviour
    {
        #region Fields

        [SerializeField]
        private ScrollRect scrollRect;

        #endregion

        #region Methods

        protected override void Start()
        {
            DOVirtual.DelayedCall(0, checkContent);
        }

        private void checkContent()
        {
            // Compares sizeDelta widths: a view of 800 with content of 600 disables scrolling;
            // otherwise the scroll resets to the left edge.
            if (scrollRect.GetComponent<RectTransform>().sizeDelta.x > scrollRect.content.sizeDelta.x)
                scrollRect.enabled = false;
            else
                scrollRect.horizontalNormalizedPosition = 0;
        }
        
        #endregion
    }
}
