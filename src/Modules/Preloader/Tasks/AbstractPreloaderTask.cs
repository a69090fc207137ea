using Assets.Scripts.Common.Helpers;
using System;
using System.Collections;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public abstract class AbstractPreloaderTask
	{
		public event EventHandler OnComplete;

		[Inject]public ICoroutineRunner CoroutineRunner { get; set; }

		//Ugly. We assume all preloading should be priority 0 by default. After that spaces are used for preloading chunks.
		//It should be improved to allow for easier assignment and checks.
		public int LoadingSequenceId { get; internal set; }

		protected bool internalIsDone { get; set; }

		public  void Start()
		{
			CoroutineRunner.StartCoroutine(TaskCoroutine());
		}

		protected virtual IEnumerator TaskCoroutine()
		{
			OnTaskDone();
			return null;
		}

		protected void OnTaskDone()
		{
			internalIsDone = true;    
			if (OnComplete != null)
			{
				OnComplete(this, null);
			}
		}

		public virtual bool IsDone 
		{
			get
			{
				return internalIsDone;
			}
		}

		public abstract float Progress { get; }
	}
}
