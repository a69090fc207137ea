/*
 * Opens and closes a horizontally sliding power-up list driven by a toggle. The list's starting x
 * is its closed position and x = 0 its open one, and the toggle's value picks Show or Hide. While
 * input is disabled the toggle is switched off and locked. Returning to the pool unsubscribes and
 * closes the list.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerUpContainer : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField] private RectTransform powerUpList;
        [SerializeField] private Toggle toggle;

        private float defaultListPosition;

        [Inject] public InputEnabledModel InputEnabled { get; set; }

        public void StartAfterPool()
        {
            // Read once per start, before any slide, so Hide can always return the list to this x.
            defaultListPosition = powerUpList.anchoredPosition.x;
            InputEnabled.InputDisabled += onInputDisabled;
            InputEnabled.InputEnabled += onInputEnabled;
            toggle.interactable = InputEnabled.IsEnabled;
        }

        public void OnReturnToPool()
        {
            InputEnabled.InputDisabled -= onInputDisabled;
            InputEnabled.InputEnabled -= onInputEnabled;
            Hide();
        }

        private void onInputEnabled(InputEnabledModel obj)
        {
            toggle.interactable = true;
        }

        private void onInputDisabled(InputEnabledModel obj)
        {
            toggle.interactable = false;
            // Also resets the toggle so it reads off while it is locked.
            toggle.isOn = false;
        }

        public void OnValueChanged()
        {
            if (toggle.isOn)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public void Show()
        {
            // Any slide still running on the list is killed first, so quick open and close calls
            // never leave two tweens driving the position. Only x changes; y is kept as it is.
            DOTween.Kill(powerUpList);
            DOTween.To(() => powerUpList.anchoredPosition, x => powerUpList.anchoredPosition = x,
                new Vector2(0, powerUpList.anchoredPosition.y), 0.3f).SetTarget(powerUpList);
        }

        public void Hide()
        {
            DOTween.Kill(powerUpList);
            DOTween.To(() => powerUpList.anchoredPosition, x => powerUpList.anchoredPosition = x,
                new Vector2(defaultListPosition, powerUpList.anchoredPosition.y), 0.3f).SetTarget(powerUpList);
        }
    }
}
