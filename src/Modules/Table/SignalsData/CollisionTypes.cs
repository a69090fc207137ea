/*
 * Three collision kinds, Ball, Band and Pocket, numbered 0, 1 and 2 by default.
 */
namespace Assets.Scripts.Billiards.Modules.Table.SignalsData
{
    public enum CollisionTypes
    {
        Ball,
        Band,
        Pocket
    }
}
