/*
 * Fixed animation timing values returned by static properties: 0.35 for scaling and 5 for slow
 * rotation.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public class AnimationModel
    {
        public class AnimationSpeed
        {
            public static float Scale
            {
                get { return 0.35f; }
            }

            public static float RotateSlow
            {
                get { return 5f; }
            }
        }
    }
}
