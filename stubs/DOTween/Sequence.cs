// Stand-in for DOTween: Sequence, tweens and callbacks placed on one time line and played as one tween.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		private class Item
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
		}

		private readonly List<Item> items = new List<Item>();
		internal float lastInsertTime;
		private bool started;

		internal Sequence()
		{
			ease = Ease.Linear;
		}

		internal Sequence Add(float at, Tween tween, TweenCallback callback)
		{
			// Any tween is taken in here; DOTween's Sequence refuses, with an error, a tween that
			// is already nested or killed, or one added after the sequence has started.
			if (tween != null)
			{
				DOTween.Remove(tween);
				tween.sequenceParent = this;
				tween.autoKill = false;
				at += tween.delay;
				tween.delay = tween.elapsedDelay = 0f;
				if (tween.loops < 0)
					tween.loops = 1;
				lastInsertTime = at;
				duration = Math.Max(duration, at + tween.FullDuration);
			}
			items.Insert(items.FindLastIndex(i => i.at <= at) + 1, new Item { at = at, tween = tween, callback = callback });
			return this;
		}

		private float TimeOf(int loop, float pos)
		{
			return loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - pos : pos;
		}

		protected override void Apply(int loop, float pos, bool silent)
		{
			int k = loopIndex;
			float from = started ? TimeOf(k, position) : -1f;
			started = true;
			while (k < loop && active)
			{
				Run(from, TimeOf(k, duration), silent);
				k++;
				if (loopType == LoopType.Yoyo)
					from = TimeOf(k, 0f);
				else
				{
					OnRewind();
					started = true;
					from = -1f;
				}
			}
			Run(from, TimeOf(loop, pos), silent);
		}

		// moves the time line from one time to another; a callback runs when its time is passed going forward
		private void Run(float from, float to, bool silent)
		{
			bool forward = to >= from;
			for (int n = 0; n < items.Count && active; n++)
			{
				var item = items[forward ? n : items.Count - 1 - n];
				if (item.tween == null)
				{
					if (forward && !silent && from < item.at && item.at <= to)
						Fire(item.callback);
				}
				else if (to >= item.at || item.tween.startupDone)
				{
					float local = Math.Min(Math.Max(to - item.at, 0f), item.tween.FullDuration);
					if (!item.tween.startupDone || local != item.tween.fullPosition)
						item.tween.Goto(local, silent);
				}
			}
		}

		protected override void OnRewind()
		{
			for (int n = items.Count - 1; n >= 0; n--)
				if (items[n].tween != null && items[n].tween.startupDone)
					items[n].tween.ResetState();
			started = false;
		}

		protected override void OnKilled()
		{
			foreach (var item in items)
				if (item.tween != null)
					item.tween.DoKill(false);
		}
	}
}
