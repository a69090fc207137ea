/*
 * Game types including snooker variants; values 0 to 3 match GameTypes numerically.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public enum RealGameTypes
    {
        Billiard8 = 0,
        Billiard9 = 1,
        Billiard8UK = 2,
        Snooker = 3,
        SnookerExpert = 4,
        SnookerSix = 5
    }
}
