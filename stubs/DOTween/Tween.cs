// Stand-in for DOTween: Tween, the base of tweeners and sequences: delay, loops, playing state, callbacks and the move to a position in time.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		public object target;

		internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;
		internal float delay, elapsedDelay, duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool autoKill = true, ignoreTimeScale, active = true, isPlaying = true, isComplete, startupDone, playedOnce;
		internal Sequence sequenceParent;
		// a tween made during a frame first moves on the next one, as DOTween's own update has run by then
		internal readonly int bornFrame = UnityEngine.Time.frameCount;
		// where the tween stands: time since its start (delay excluded), loops done, and the loop and time within it
		internal float fullPosition, position;
		internal int completedLoops, loopIndex;

		internal float FullDuration
		{
			get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
		}

		// reads what the tween starts from, the first time it is moved
		protected virtual void Startup()
		{
		}

		// sets the animated values for time pos within loop number loop
		protected abstract void Apply(int loop, float pos, bool silent);

		// sets the start values again, calling nothing
		protected abstract void OnRewind();

		protected virtual void OnKilled()
		{
		}

		internal void Update(float dt)
		{
			if (elapsedDelay < delay)
			{
				elapsedDelay += dt;
				if (elapsedDelay < delay)
					return;
				dt = elapsedDelay - delay;
			}
			Goto(fullPosition + dt, false);
			if (isComplete && active)
			{
				if (autoKill)
					DoKill(false);
				else
					isPlaying = false;
			}
		}

		internal void Goto(float to, bool silent)
		{
			if (!startupDone)
			{
				startupDone = true;
				Startup();
			}
			if (!silent && !playedOnce)
			{
				playedOnce = true;
				if (!Fire(onStart))
					return;
			}
			int done, loop;
			float pos;
			bool complete = duration <= 0f || loops >= 0 && to >= duration * (double)loops;
			if (complete)
			{
				done = Math.Max(loops, 1);
				loop = done - 1;
				pos = duration;
				to = duration * done;
			}
			else
			{
				done = loop = (int)(to / duration);
				pos = to - loop * duration;
			}
			int doneBefore = completedLoops;
			bool wasComplete = isComplete;
			Apply(loop, pos, silent);
			fullPosition = to;
			completedLoops = done;
			loopIndex = loop;
			position = pos;
			isComplete = complete;
			if (silent || !Fire(onUpdate))
				return;
			if (onStepComplete != null)
				for (int i = doneBefore; i < done; i++)
					if (!Fire(onStepComplete))
						return;
			if (complete && !wasComplete)
				Fire(onComplete);
		}

		internal void ResetState()
		{
			OnRewind();
			fullPosition = position = 0f;
			completedLoops = loopIndex = 0;
			isComplete = false;
		}

		internal void DoKill(bool complete)
		{
			if (!active)
				return;
			if (complete)
			{
				DoComplete();
				if (!active)
					return;
			}
			active = isPlaying = false;
			DOTween.Remove(this);
			OnKilled();
			Fire(onKill);
		}

		internal void DoComplete()
		{
			if (!active || loops < 0 || isComplete)
				return;
			elapsedDelay = delay;
			Goto(FullDuration, false);
			if (autoKill && active && sequenceParent == null)
				DoKill(false);
		}

		internal void DoPlay()
		{
			if (!active || isPlaying || isComplete)
				return;
			isPlaying = true;
		}

		internal void DoRewind(bool includeDelay)
		{
			if (!active)
				return;
			isPlaying = false;
			ResetState();
			if (includeDelay)
				elapsedDelay = 0f;
		}

		// runs a callback as DOTween's safe mode does: an error in it is logged, the tweens go on; false if the tween was killed
		internal bool Fire(TweenCallback callback)
		{
			if (callback != null)
			{
				try
				{
					callback();
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e);
				}
			}
			return active;
		}
	}

	public abstract class Tweener : Tween
	{
		internal abstract void SetFrom();
	}
}
