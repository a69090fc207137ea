/*
 * Holds a settable flag for whether daily bonus input is enabled.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Animations
{
    public class DailyBonusInputController : MonoBehaviour
    {
        public bool IsEnabled { get; set; }
    }
}
