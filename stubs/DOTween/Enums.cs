// Stand-in for DOTween: the enums the game passes to tweens.
namespace DG.Tweening
{
	/// <summary>
	/// DOTween's Ease has more members, such as InQuad and OutElastic.
	/// </summary>
	public enum Ease
	{
		Linear,
		InSine,
		OutSine,
		InOutSine,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		InCirc,
		InBack,
		OutBack,
		InBounce,
		OutBounce
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}

	public enum RotateMode
	{
		Fast,
		WorldAxisAdd
	}

	public enum PathType
	{
		Linear
	}

	public enum PathMode
	{
		TopDown2D
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions
	{
	}

	public struct NoOptions
	{
	}

	public struct VectorOptions
	{
	}

	public struct ColorOptions
	{
		public bool alphaOnly;
	}

	public struct QuaternionOptions
	{
	}

	public struct PathOptions
	{
	}
}
