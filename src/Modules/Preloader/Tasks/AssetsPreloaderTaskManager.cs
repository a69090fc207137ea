/*
 * Groups preloader tasks by sequence id and runs the groups in ascending id order. Every task in a
 * group is injected and started together. The next group starts only when all tasks in the current
 * group report done. Register tasks with AddTask before calling Start. Ids with no tasks are
 * skipped, and OnComplete fires once the id passes the largest registered one. Progress averages
 * all tasks across all groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class AssetsPreloaderTaskManager
	{
		public event EventHandler OnComplete;

		[Inject] public IInjector Injector { get; set; }

		private Dictionary<int, List<AbstractPreloaderTask>> preloaderTaskSequences = new Dictionary<int, List<AbstractPreloaderTask>>();
		private List<AbstractPreloaderTask> preloaderTasks = new List<AbstractPreloaderTask>();

		private int minSequenceId
		{
			// Min and Max throw on an empty dictionary, so Start needs at least one registered
			// task.
			get { return preloaderTaskSequences.Min(keyValue => keyValue.Key); }
		}

		private int maxSequenceId
		{
			get { return preloaderTaskSequences.Max(keyValue => keyValue.Key); }
		}

		public float Progress
		{
			// With three tasks at 1, 0.5 and 0 this gives 1.5 / 3 = 0.5. With no tasks it is 0f /
			// 0, which is NaN.
			get { return preloaderTasks.Sum(p => p.Progress) / preloaderTasks.Count; }
		}

		private Dictionary<int, TimeSpan> sequenceLoadDuration = new Dictionary<int, TimeSpan>();
		private DateTime currentSequenceStartTime = DateTime.MinValue;
		public void Start()
		{
			Start(minSequenceId);
		}

		/// <summary>
		/// With groups 0 and 2 registered, Start(1) recurses into Start(2). Start(3) exceeds the
		/// max and raises OnComplete.
		/// </summary>
		public void Start(int sequenceId)
		{
			if (sequenceId > maxSequenceId)
			{
				if (OnComplete != null)
					OnComplete(this, null);
				return;
			}

			if (preloaderTaskSequences.ContainsKey(sequenceId))
			{
				// A zero delay defers the group's start to a later DOTween update instead of
				// starting it inside the caller, which may be the previous task's completion
				// handler.
				DOVirtual.DelayedCall(0, () => {
					currentSequenceStartTime = DateTime.Now;
					Debug.LogWarningFormat("Loading sequence started: {0}", sequenceId);
					preloaderTaskSequences[sequenceId].ForEach((task) => {
						// Injection happens here, right before each task starts, not when the task
						// is added.
						Injector.Inject(task, false);
						task.Start();
					});
				});
			}
			else
			{
				Start(sequenceId + 1);
			}
		}

		private void AddTask(AbstractPreloaderTask task)
		{
			preloaderTasks.Add(task);
			task.OnComplete += TaskOnComplete;
			if (!preloaderTaskSequences.ContainsKey(task.LoadingSequenceId))
			{
				preloaderTaskSequences[task.LoadingSequenceId] = new List<AbstractPreloaderTask>();
			}
			preloaderTaskSequences[task.LoadingSequenceId].Add(task);
		}

		public void AddTask<T>(int loadingSequenceId = 0) where T : AbstractPreloaderTask, new()
		{
			// Tasks added without an id all fall into sequence 0.
			T task = new T() {LoadingSequenceId = loadingSequenceId};
			AddTask(task);
		}

		private void TaskOnComplete(object sender, EventArgs e)
		{
			int sequenceId = (sender as AbstractPreloaderTask).LoadingSequenceId;
			if (IsSequenceCompleted(sequenceId))
			{
				// The duration is measured from the time set when this group's deferred start ran.
				sequenceLoadDuration[sequenceId] = DateTime.Now - currentSequenceStartTime;
				Start(sequenceId + 1);
			}
		}

		private bool IsSequenceCompleted(int sequenceId)
		{
			// A group counts as complete only when every task in it reports IsDone.
			return preloaderTaskSequences[sequenceId].TrueForAll(task => task.IsDone);
		}
	}
}
