/*
 * Identifiers of the A/B tests that the game can name.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Model
{
    public enum ABTest
    {
        buy_cue_confirm_window,
        matching_after_tutorial
    }
}
