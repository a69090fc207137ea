/*
 * Contract for anything that exposes whether a button is active, as a NotifiableValue<bool>.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public interface IButtonActive
    {
        NotifiableValue<bool> IsActive { get; }
    }
}
