// Stand-in for DOTween: DOVirtual.DelayedCall, a callback run once after a delay (by default not slowed by Time.timeScale).
namespace DG.Tweening
{
	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Sequence s = DOTween.Sequence().AppendInterval(delay).OnStepComplete(callback);
			s.ignoreTimeScale = ignoreTimeScale;
			return s;
		}
	}
}
