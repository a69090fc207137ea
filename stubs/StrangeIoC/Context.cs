// Stand-in for StrangeIoC: contexts and the context view. The first context made is Context.firstContext and owns the
// shared cross-context binder that every later context sees. A context starts in its constructor (unless told to
// wait): addCoreComponents, then Start() = instantiateCoreComponents, mapBindings, postBindings, Launch.
using System;
using Assets.Scripts.Billiards.StrangeIoC.extensions.implicitBind;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.implicitBind.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
	public enum ContextKeys { CONTEXT, CONTEXT_VIEW }

	[Flags]
	public enum ContextStartupFlags { AUTOMATIC = 0, MANUAL_MAPPING = 1, MANUAL_LAUNCH = 2 }
}

namespace strange.extensions.context.impl
{
	public class Context
	{
		public static Context firstContext;

		protected bool autoStartup;

		public Context(object view) : this(view, ContextStartupFlags.AUTOMATIC) { }

		public Context(object view, bool autoStartup) : this(view, autoStartup ? ContextStartupFlags.AUTOMATIC : ContextStartupFlags.MANUAL_LAUNCH) { }

		// MANUAL_MAPPING: call Start() yourself; MANUAL_LAUNCH: Start() leaves Launch() to you.
		public Context(object view, ContextStartupFlags flags)
		{
			if (firstContext == null) firstContext = this;
			MonoBehaviour behaviour = view as MonoBehaviour;
			contextView = behaviour != null ? behaviour.gameObject : view;
			autoStartup = (flags & ContextStartupFlags.MANUAL_LAUNCH) == 0;
			addCoreComponents();
			if ((flags & ContextStartupFlags.MANUAL_MAPPING) == 0) Start();
		}

		// The GameObject of the view the context was made with.
		public object contextView { get; set; }

		public virtual Context Start()
		{
			instantiateCoreComponents();
			mapBindings();
			postBindings();
			if (autoStartup) Launch();
			return this;
		}

		/// <summary>
		/// Launch does nothing here, for MVCSContext as well, since it does not override it;
		/// StrangeIoC's MVCSContext overrides Launch to dispatch the START context event.
		/// </summary>
		public virtual void Launch() { }
		protected virtual void addCoreComponents() { }
		protected virtual void instantiateCoreComponents() { }
		protected virtual void mapBindings() { }
		protected virtual void postBindings() { }
		public virtual void AddView(object view) { }
		public virtual void RemoveView(object view) { }

		public virtual void OnRemove()
		{
			if (firstContext == this) firstContext = null;
		}
	}

	public class MVCSContext : Context
	{
		public MVCSContext(object view) : base(view) { }
		public MVCSContext(object view, bool autoStartup) : base(view, autoStartup) { }
		public MVCSContext(object view, ContextStartupFlags flags) : base(view, flags) { }

		public ICrossContextInjectionBinder injectionBinder { get; set; }
		public ICommandBinder commandBinder { get; set; }
		public IMediationBinder mediationBinder { get; set; }
		public IImplicitBinder implicitBinder { get; set; }

		// Binds in this context: the context view's GameObject (named ContextKeys.CONTEXT_VIEW), IInjector,
		// IInjectionBinder, ICrossContextInjectionBinder, ICommandBinder and IMediationBinder.
		protected override void addCoreComponents()
		{
			MVCSContext first = (MVCSContext) firstContext;
			InjectionBinder binder = new InjectionBinder(first == this ? new InjectionBinder(null) : (InjectionBinder) first.injectionBinder.CrossContextBinder);
			injectionBinder = binder;
			// Commands here answer signals, while StrangeIoC's MVCSContext binds an event-based
			// command binder by default. This stub also binds no IContext under
			// ContextKeys.CONTEXT and no event dispatcher, and StrangeIoC's MVCSContext binds
			// both.
			commandBinder = new CommandBinder(binder);
			mediationBinder = new MediationBinder(binder);
			implicitBinder = new ImplicitBinder(binder);
			binder.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
			binder.Bind<IInjector>().ToValue(binder.injector);
			binder.Bind<IInjectionBinder>().ToValue(binder);
			binder.Bind<ICrossContextInjectionBinder>().ToValue(binder);
			binder.Bind<ICommandBinder>().ToValue(commandBinder);
			binder.Bind<IMediationBinder>().ToValue(mediationBinder);
		}

		public override void AddView(object view) { ((MediationBinder) mediationBinder).Register((View) view); }
		public override void RemoveView(object view) { ((MediationBinder) mediationBinder).Unregister((View) view); }

		public override void OnRemove()
		{
			((CommandBinder) commandBinder).UnbindAll();
			base.OnRemove();
		}
	}

	public class ContextView : MonoBehaviour
	{
		[field: NonSerialized]
		public Context context { get; set; }

		protected virtual void OnDestroy()
		{
			if (context != null) context.OnRemove();
		}
	}
}
