// Stand-in for StrangeIoC: commands and the signal command binder. A signal bound here is a singleton of the
// injection binder; dispatching it creates each bound command anew, injects it (the dispatched values by type),
// and runs Execute: all at once, or InSequence one after another (a retained command holds the sequence until
// Release). Once() unbinds the signal after its first dispatch.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
	public interface ICommandBinding
	{
		ICommandBinding To<T>();
		ICommandBinding To(Type command);
		ICommandBinding InSequence();
		ICommandBinding Once();
	}

	public interface ICommandBinder
	{
		ICommandBinding Bind<T>();
		ICommandBinding Bind(Type signal);
		ICommandBinding GetBinding<T>();
	}
}

namespace strange.extensions.command.impl
{
	public class Command
	{
		internal Action<Command> done;
		internal bool retained;

		public virtual void Execute() { }

		public void Retain() { retained = true; }

		public void Release()
		{
			retained = false;
			Action<Command> d = done;
			done = null;
			if (d != null) d(this);
		}
	}

	public class CommandBinding : ICommandBinding
	{
		internal readonly List<Type> commands = new List<Type>();
		internal bool sequence, once;
		internal BaseSignal signal;
		internal Action<object[]> hook;

		public ICommandBinding To<T>() { return To(typeof(T)); }
		public ICommandBinding To(Type command) { commands.Add(command); return this; }
		public ICommandBinding InSequence() { sequence = true; return this; }
		public ICommandBinding Once() { once = true; return this; }
	}

	public class CommandBinder : ICommandBinder
	{
		readonly InjectionBinder injectionBinder;
		readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();

		public CommandBinder(InjectionBinder injectionBinder) { this.injectionBinder = injectionBinder; }

		public ICommandBinding Bind<T>() { return Bind(typeof(T)); }

		// Binding a signal again adds to its commands.
		public ICommandBinding Bind(Type signal)
		{
			CommandBinding b;
			if (bindings.TryGetValue(signal, out b)) return b;
			if (injectionBinder.GetBinding(signal) == null) injectionBinder.Bind(signal).ToSingleton();
			b = new CommandBinding { signal = (BaseSignal) injectionBinder.GetInstance(signal) };
			b.hook = values => ReactTo(signal, b, values);
			b.signal.commandListener += b.hook;
			bindings[signal] = b;
			return b;
		}

		public ICommandBinding GetBinding<T>()
		{
			CommandBinding b;
			bindings.TryGetValue(typeof(T), out b);
			return b;
		}

		void Unbind(Type signal)
		{
			bindings[signal].signal.commandListener -= bindings[signal].hook;
			bindings.Remove(signal);
		}

		// A removed context's commands no longer answer signals shared with other contexts.
		internal void UnbindAll()
		{
			foreach (Type signal in new List<Type>(bindings.Keys)) Unbind(signal);
		}

		void ReactTo(Type signal, CommandBinding b, object[] values)
		{
			if (b.once) Unbind(signal);
			var byType = new Dictionary<Type, object>();
			Type[] types = b.signal.Types;
			for (int i = 0; i < types.Length; i++) byType[types[i]] = values[i];
			Run(b, byType, 0);
		}

		void Run(CommandBinding b, Dictionary<Type, object> values, int i)
		{
			for (; i < b.commands.Count; i++)
			{
				Command c = (Command) ((Injector) injectionBinder.injector).Make(b.commands[i], values);
				if (b.sequence)
				{
					int next = i + 1;
					c.done = x => Run(b, values, next);
				}
				c.Execute();
				if (!b.sequence) continue;
				if (c.done == null || c.retained) return;
				c.done = null;
			}
		}
	}
}
