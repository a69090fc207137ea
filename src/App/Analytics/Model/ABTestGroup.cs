/*
 * The two groups a player can be placed in for a test.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Model
{
    public enum ABTestGroup
    {
        A,
        B
    }
}
