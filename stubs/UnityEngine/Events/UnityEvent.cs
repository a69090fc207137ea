// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent lists of listeners, invoked in the order added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase<TAction> where TAction : System.Delegate
	{
		protected readonly List<TAction> calls = new List<TAction>();

		public void AddListener(TAction call)
		{
			calls.Add(call);
		}

		public void RemoveListener(TAction call)
		{
			calls.RemoveAll(c => c.Equals(call));
		}
	}

	public class UnityEvent : UnityEventBase<UnityAction>
	{
		public void Invoke()
		{
			foreach (var call in calls.ToArray())
				call();
		}
	}

	/// <summary>
	/// Only zero- and one-argument events exist here, with no listeners set in the inspector;
	/// Unity's events take up to four arguments.
	/// </summary>
	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
	{
		public void Invoke(T0 arg0)
		{
			foreach (var call in calls.ToArray())
				call(arg0);
		}
	}
}
