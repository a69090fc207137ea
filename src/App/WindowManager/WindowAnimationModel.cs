/*
 * Shared flag telling whether a window animation is playing, plus the standard animation
 * durations.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public class WindowAnimationModel
	{
		public static class AnimationSpeed
		{
			public const float VeryFast = 0.15f;
			public const float Fast = 0.3f;
			public const float Slow = 0.6f;
		}

		public NotifiableValue<bool> IsAnimationPlay = new NotifiableValue<bool>(false);
	}
}
