/*
 * Measures one span of time from frames: Start resets the elapsed time and runs, each AdvanceTimer
 * adds Time.deltaTime until the duration is reached, and then the timer stops and raises Finished
 * once; Stop halts it, and a later Start begins again from zero.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
	// Counts down frame time while running; AdvanceTimer is called once a frame
	public class Timer
	{
		private float duration;
		private float elapsed;

		public event Action<Timer> Finished;

		public Timer(float duration)
		{
			this.duration = duration;
		}

		public bool IsRunning { get; private set; }

		public void Start()
		{
			elapsed = 0f;
			IsRunning = true;
		}

		public void Stop()
		{
			IsRunning = false;
		}

		public void AdvanceTimer()
		{
			if (!IsRunning)
				return;

			elapsed += Time.deltaTime;
			if (elapsed >= duration)
			{
				// Cleared before Finished is raised, so a handler may call Start again; for
				// example, a duration of 1 with 0.4 s frames fires on the third advance (1.2 ≥ 1).
				IsRunning = false;
				if (Finished != null)
					Finished(this);
			}
		}
	}
}
