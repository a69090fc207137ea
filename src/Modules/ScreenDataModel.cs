/*
 * Places the screen's aspect ratio between 4:3 (0) and 16:9 (1), clamped, and calls values below
 * 0.5 NARROW. For example, 16:10 gives a ratio of 1.6 and a parameter of 0.6, so it is WIDER.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules
{
	public class ScreenDataModel
	{
		private const float NARROW_RATIO = 4f / 3f;
		private const float WIDE_RATIO = 16f / 9f;

		public float Ratio { get { return (float)Screen.width / Screen.height; } }

		public float ScreenRatioLerpParameter { get { return Mathf.Clamp01(Mathf.InverseLerp(NARROW_RATIO, WIDE_RATIO, Ratio)); } }

		public ScreenWidthClassification ScreenWidthClassification {
			get { return ScreenRatioLerpParameter < 0.5f ? ScreenWidthClassification.NARROW : ScreenWidthClassification.WIDER; }
		}
	}
}
