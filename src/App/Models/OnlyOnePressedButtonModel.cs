/*
 * Exposes two observable GameObject slots, one for a pressed and one for a released button, and
 * both start as null.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class OnlyOnePressedButtonModel
    {
        public OnlyOnePressedButtonModel()
        {
            ButtonPressed = new NotifiableValue<GameObject>(null);
            ButtonReleased = new NotifiableValue<GameObject>(null);
        }

        public NotifiableValue<GameObject> ButtonPressed { get; set; }
        public NotifiableValue<GameObject> ButtonReleased { get; set; }
    }
}
