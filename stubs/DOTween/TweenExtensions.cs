// Stand-in for DOTween: the chained settings (SetX, OnX, From, sequence building) and the controls (Kill, Complete, Play, Pause, Restart, Rewind, IsX) of a tween.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.target = target;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		/// <summary>
		/// Applied at any time in this stub; real DOTween ignores SetLoops on a killed tween or one
		/// that has already started.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T From<T>(this T t) where T : Tweener
		{
			t.SetFrom();
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onUpdate = action;
			return t;
		}

		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStepComplete = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onKill = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			return s.Add(s.duration, t, null);
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			return s.Add(s.lastInsertTime, t, null);
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			return s.Add(atPosition, t, null);
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.duration += interval;
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			return s.Add(s.duration, null, callback);
		}
	}

	public static class TweenExtensions
	{
		// a tween inside a sequence is controlled by its sequence only
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t.sequenceParent == null)
				t.DoKill(complete);
		}

		public static void Complete(this Tween t)
		{
			if (t.sequenceParent == null)
				t.DoComplete();
		}

		public static T Play<T>(this T t) where T : Tween
		{
			t.DoPlay();
			return t;
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			t.isPlaying = false;
			return t;
		}

		public static void Restart(this Tween t, bool includeDelay = true)
		{
			t.DoRewind(includeDelay);
			t.DoPlay();
		}

		public static void Rewind(this Tween t, bool includeDelay = true)
		{
			t.DoRewind(includeDelay);
		}

		public static bool IsActive(this Tween t)
		{
			return t != null && t.active;
		}

		public static bool IsPlaying(this Tween t)
		{
			return t.active && t.isPlaying;
		}

		public static bool IsComplete(this Tween t)
		{
			return t.active && t.isComplete;
		}
	}
}
