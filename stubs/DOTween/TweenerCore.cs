// Stand-in for DOTween: TweenerCore, a tweener that moves one value (read and written through a getter and a setter) from its start to its end value.
using System;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		public DOGetter<T1> getter;
		public DOSetter<T1> setter;
		public T2 startValue, endValue;
		public TPlugOptions plugOptions;
		internal Func<T1, T2> read;
		// the value at eased progress e between start and end (e may leave 0..1)
		internal Func<T2, T2, float, T1> lerp;

		protected override void Startup()
		{
			startValue = read(getter());
		}

		protected override void Apply(int loop, float pos, bool silent)
		{
			float t = duration > 0f ? pos / duration : 1f;
			if (loopType == LoopType.Yoyo && loop % 2 == 1)
				t = 1f - t;
			float e = EaseCurves.Evaluate(ease, t);
			if (loopType == LoopType.Incremental)
				e += loop;
			setter(lerp(startValue, endValue, e));
		}

		protected override void OnRewind()
		{
			if (startupDone)
				Apply(0, 0f, true);
		}

		internal override void SetFrom()
		{
			T2 from = endValue;
			endValue = read(getter());
			startValue = from;
			startupDone = true;
			Apply(0, 0f, true);
		}
	}
}
