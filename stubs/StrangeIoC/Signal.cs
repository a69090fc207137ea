// Stand-in for StrangeIoC: signals with 0 to 3 values (AddListener, AddOnce, RemoveListener, Dispatch).
// Dispatch calls the listeners, then the once-listeners (which are dropped), then the command binders bound to it.
using System;

namespace strange.extensions.signal.impl
{
	public abstract class BaseSignal
	{
		internal event Action<object[]> commandListener;

		internal abstract Type[] Types { get; }

		protected void DispatchToCommands(params object[] values)
		{
			Action<object[]> l = commandListener;
			if (l != null) l(values);
		}

		// A callback is added once, as a listener that is already there is not added again.
		protected static T Add<T>(T listeners, T callback) where T : Delegate
		{
			if (listeners != null && Array.IndexOf(listeners.GetInvocationList(), callback) >= 0) return listeners;
			return (T) Delegate.Combine(listeners, callback);
		}
	}

	public class Signal : BaseSignal
	{
		Action listener, onceListener;

		internal override Type[] Types { get { return Type.EmptyTypes; } }

		public void AddListener(Action callback) { listener = Add(listener, callback); }
		public void AddOnce(Action callback) { onceListener = Add(onceListener, callback); }
		public void RemoveListener(Action callback) { listener -= callback; onceListener -= callback; }

		public void Dispatch()
		{
			Action l = listener, once = onceListener;
			onceListener = null;
			if (l != null) l();
			if (once != null) once();
			DispatchToCommands();
		}
	}

	public class Signal<T> : BaseSignal
	{
		Action<T> listener, onceListener;

		internal override Type[] Types { get { return new[] { typeof(T) }; } }

		public void AddListener(Action<T> callback) { listener = Add(listener, callback); }
		public void AddOnce(Action<T> callback) { onceListener = Add(onceListener, callback); }
		public void RemoveListener(Action<T> callback) { listener -= callback; onceListener -= callback; }

		public void Dispatch(T a)
		{
			Action<T> l = listener, once = onceListener;
			onceListener = null;
			if (l != null) l(a);
			if (once != null) once(a);
			DispatchToCommands(a);
		}
	}

	public class Signal<T, U> : BaseSignal
	{
		Action<T, U> listener, onceListener;

		internal override Type[] Types { get { return new[] { typeof(T), typeof(U) }; } }

		public void AddListener(Action<T, U> callback) { listener = Add(listener, callback); }
		public void AddOnce(Action<T, U> callback) { onceListener = Add(onceListener, callback); }
		public void RemoveListener(Action<T, U> callback) { listener -= callback; onceListener -= callback; }

		public void Dispatch(T a, U b)
		{
			Action<T, U> l = listener, once = onceListener;
			onceListener = null;
			if (l != null) l(a, b);
			if (once != null) once(a, b);
			DispatchToCommands(a, b);
		}
	}

	/// <summary>
	/// Signals here stop at three values; StrangeIoC also has Signal&lt;T, U, V, W&gt;, which
	/// carries four.
	/// </summary>
	public class Signal<T, U, V> : BaseSignal
	{
		Action<T, U, V> listener, onceListener;

		internal override Type[] Types { get { return new[] { typeof(T), typeof(U), typeof(V) }; } }

		public void AddListener(Action<T, U, V> callback) { listener = Add(listener, callback); }
		public void AddOnce(Action<T, U, V> callback) { onceListener = Add(onceListener, callback); }
		public void RemoveListener(Action<T, U, V> callback) { listener -= callback; onceListener -= callback; }

		public void Dispatch(T a, U b, V c)
		{
			Action<T, U, V> l = listener, once = onceListener;
			onceListener = null;
			if (l != null) l(a, b, c);
			if (once != null) once(a, b, c);
			DispatchToCommands(a, b, c);
		}
	}
}
