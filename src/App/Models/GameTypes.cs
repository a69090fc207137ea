/*
 * Game types. Normal shares value 0 with Billiard8, and Undefined marks unrecognised ids.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public enum GameTypes
    {
        Billiard8 = 0,
        Billiard9 = 1,
        Billiard8UK = 2,
        Snooker = 3,
        Undefined = 4,
        Normal = Billiard8
    }
}
