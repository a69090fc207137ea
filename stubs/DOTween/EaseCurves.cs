// Stand-in for DOTween: the ease curves, position 0..1 to eased progress 0..1 (Back may overshoot, Bounce rebounds).
using System;

namespace DG.Tweening
{
	internal static class EaseCurves
	{
		/// <summary>
		/// Overshoot is fixed here; in DOTween 1.70158 is only the default, and SetEase(ease,
		/// overshoot) can change it for the Back eases.
		/// </summary>
		private const float Back = 1.70158f;

		public static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
				case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
				case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
				case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
				case Ease.OutBack: return 1f + (t - 1f) * (t - 1f) * ((Back + 1f) * (t - 1f) + Back);
				case Ease.InBounce: return 1f - OutBounce(1f - t);
				case Ease.OutBounce: return OutBounce(t);
			}
			return t;
		}

		private static float OutBounce(float t)
		{
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f)
				return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f)
				return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}
}
