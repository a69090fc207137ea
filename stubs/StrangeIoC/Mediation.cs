// Stand-in for StrangeIoC: views, mediators and the mediation binder. A View registers with a context on Awake,
// or else on Start: the nearest ContextView up its parents (itself included) whose context is set, or else
// Context.firstContext (on Start). The context injects the view (unless it was injected already), then adds,
// injects (the view by its type) and registers each Mediator bound to the view's type; when the view is
// destroyed the mediators get OnRemove.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
	public interface IMediationBinding
	{
		IMediationBinding To<T>();
		IMediationBinding To(Type mediator);
	}

	public interface IMediationBinder
	{
		IMediationBinding Bind<T>();
		IMediationBinding Bind(Type view);
	}
}

namespace strange.extensions.mediation.impl
{
	public class View : MonoBehaviour
	{
		Context registeredContext;

		public bool registeredWithContext { get; set; }
		internal bool injected;

		protected virtual void Awake()
		{
			if (!registeredWithContext) BubbleToContext(false);
		}

		protected virtual void Start()
		{
			if (!registeredWithContext) BubbleToContext(true);
		}

		protected virtual void OnDestroy()
		{
			if (registeredContext != null) registeredContext.RemoveView(this);
		}

		void BubbleToContext(bool finalTry)
		{
			Context context = null;
			for (Transform t = transform; t != null && context == null; t = t.parent)
			{
				ContextView view = t.GetComponent<ContextView>();
				if (view != null) context = view.context;
			}
			if (context == null && finalTry) context = Context.firstContext;
			if (context == null) return;
			registeredContext = context;
			registeredWithContext = true;
			context.AddView(this);
		}
	}

	public class EventView : View { }

	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister() { }
		public virtual void OnRemove() { }
	}

	public class MediationBinding : IMediationBinding
	{
		internal readonly List<Type> mediators = new List<Type>();

		public IMediationBinding To<T>() { return To(typeof(T)); }
		public IMediationBinding To(Type mediator) { mediators.Add(mediator); return this; }
	}

	public class MediationBinder : IMediationBinder
	{
		readonly InjectionBinder injectionBinder;
		readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
		readonly Dictionary<View, List<Mediator>> mediated = new Dictionary<View, List<Mediator>>();

		public MediationBinder(InjectionBinder injectionBinder) { this.injectionBinder = injectionBinder; }

		public IMediationBinding Bind<T>() { return Bind(typeof(T)); }

		public IMediationBinding Bind(Type view)
		{
			MediationBinding b;
			if (!bindings.TryGetValue(view, out b)) bindings[view] = b = new MediationBinding();
			return b;
		}

		internal void Register(View view)
		{
			Injector injector = (Injector) injectionBinder.injector;
			if (!view.injected) injector.Inject(view);
			MediationBinding b;
			if (!bindings.TryGetValue(view.GetType(), out b)) return;
			var byType = new Dictionary<Type, object> { { view.GetType(), view } };
			var list = mediated[view] = new List<Mediator>();
			foreach (Type type in b.mediators)
			{
				Mediator m = (Mediator) view.gameObject.AddComponent(type);
				injector.Inject(m, byType);
				list.Add(m);
				m.OnRegister();
			}
		}

		internal void Unregister(View view)
		{
			List<Mediator> list;
			if (!mediated.TryGetValue(view, out list)) return;
			mediated.Remove(view);
			foreach (Mediator m in list) m.OnRemove();
		}
	}
}
