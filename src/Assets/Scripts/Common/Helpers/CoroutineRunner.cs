/*
 * Lets code that is not a MonoBehaviour run coroutines: it is bound cross-context as
 * ICoroutineRunner, adds a behaviour to the context view and starts routines on that behaviour.
 */
using System.Collections;
using strange.extensions.injector.api;
using UnityEngine;
using strange.extensions.context.api;

namespace Assets.Scripts.Common.Helpers
{
	[Implements(typeof(ICoroutineRunner), InjectionBindingScope.CROSS_CONTEXT)]
	public class CoroutineRunner : ICoroutineRunner
	{
		private CoroutineRunnerBehaviour mb;

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		public void Init()
		{
			// Must run before StartCoroutine, which uses this component.
			mb = contextView.AddComponent<CoroutineRunnerBehaviour>();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return mb.StartCoroutine(routine);
		}
	}
}
