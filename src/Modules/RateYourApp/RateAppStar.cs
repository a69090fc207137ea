/*
 * One selectable star of the rating widget, carrying its own rateValue. While the left button is
 * held, entering the star enlarges it and raises MouseOver, which allows rating by dragging. A
 * choice is reported through MouseClicked, either on a click or when the pointer leaves with the
 * button released. Fades and scales are 0.2-second DOTween tweens.
 */
using System;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.RateYourApp
{
    public class RateAppStar : StrangeBehaviour, IPointerClickHandler, IPointerExitHandler, IPointerEnterHandler
    {
        [SerializeField] private Image star;
        /// <summary>
        /// Assigned by RateAppStarInitializer and used by the window for sorting and for the rating
        /// threshold.
        /// </summary>
        public int rateValue;

        public event Action<RateAppStar> MouseOver;
        public event Action<RateAppStar> MouseClicked;

        public void ShowStar()
        {
            star.DOFade(1f, 0.2f);
        }

        public void HideStar()
        {
            star.DOFade(0f, 0.2f);
        }

        private void Enlarge()
        {
            // Stops any running scale tween first, so enlarge and normalize never animate against
            // each other.
            star.transform.DOKill();
            star.transform.DOScale(1.3f, 0.2f);
        }

        private void Normalize()
        {
            star.transform.DOKill();
            star.transform.DOScale(1f, 0.2f);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (Input.GetMouseButton(0))
            {
                Enlarge();
                if (MouseOver != null)
                {
                    MouseOver(this);
                }
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Normalize();
            // Exit raises MouseClicked whenever the left button is up at that moment, in addition
            // to the click path below.
            if (!Input.GetMouseButton(0) && MouseClicked != null)
            {
                MouseClicked(this);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Normalize();
            if (MouseClicked != null)
            {
                MouseClicked(this);
            }
        }
    }
}
