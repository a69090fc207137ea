// Stand-in for StrangeIoC: the injection binder (bindings by type and name, To, ToValue, ToSingleton, ToName,
// CrossContext), the injector ([Inject] properties and fields, then [PostConstruct] methods) and [Implements] scanning.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.api
{
	public enum InjectionBindingScope { SINGLE_CONTEXT, CROSS_CONTEXT }

	public interface IInjectionBinding
	{
		IInjectionBinding To<T>();
		IInjectionBinding To(object typeOrValue);
		IInjectionBinding ToValue(object value);
		IInjectionBinding ToSingleton();
		IInjectionBinding ToName(object name);
		IInjectionBinding CrossContext();
	}

	public interface IInjectionBinder
	{
		IInjector injector { get; }
		IInjectionBinding Bind<T>();
		IInjectionBinding Bind(Type key);
		IInjectionBinding GetBinding<T>(object name = null);
		IInjectionBinding GetBinding(Type key, object name = null);
		T GetInstance<T>(object name = null);
		object GetInstance(Type key, object name = null);
		void Unbind<T>(object name = null);
		void Unbind(Type key, object name = null);
		IEnumerable<IInjectionBinding> GetAllBindingsOf<T>();
	}

	public interface ICrossContextInjectionBinder : IInjectionBinder
	{
		IInjectionBinder CrossContextBinder { get; }
	}

	public interface IInjector
	{
		IInjectionBinder binder { get; }
		object Inject(object target);
		object Inject(object target, bool attemptConstructorInjection);
		object Instantiate(IInjectionBinding binding);
	}
}

namespace strange.extensions.injector.impl
{
	public class InjectionException : Exception
	{
		public InjectionException(string message) : base("StrangeIoC stand-in: " + message) { }
	}

	public class InjectionBinding : IInjectionBinding
	{
		internal readonly InjectionBinder owner;
		internal readonly Type key;
		internal object name, value, instance;
		internal bool isValue, isSingleton, isCrossContext;
		internal InjectionBinder placedIn;
		internal InjectionBinding previous;

		internal InjectionBinding(InjectionBinder owner, Type key)
		{
			this.owner = owner;
			this.key = key;
		}

		internal Type ConcreteType
		{
			get { return isValue ? (value == null ? key : value.GetType()) : (Type) value ?? key; }
		}

		public IInjectionBinding To<T>() { return To(typeof(T)); }

		public IInjectionBinding To(object typeOrValue)
		{
			if (!(typeOrValue is Type)) return ToValue(typeOrValue);
			value = typeOrValue;
			isValue = false;
			return Place();
		}

		public IInjectionBinding ToValue(object value)
		{
			this.value = value;
			isValue = true;
			return Place();
		}

		public IInjectionBinding ToSingleton() { isSingleton = true; return Place(); }

		public IInjectionBinding ToName(object name)
		{
			this.name = name;
			previous = null;
			return Place();
		}

		public IInjectionBinding CrossContext() { isCrossContext = true; return Place(); }

		// A binding takes its slot (type, name) in its own or the shared cross-context binder at every change.
		IInjectionBinding Place()
		{
			if (placedIn != null) placedIn.Remove(this);
			placedIn = isCrossContext ? owner.crossContextBinder : owner;
			placedIn.Put(this);
			return this;
		}
	}

	public class InjectionBinder : ICrossContextInjectionBinder
	{
		readonly Dictionary<(Type, object), InjectionBinding> bindings = new Dictionary<(Type, object), InjectionBinding>();
		internal readonly InjectionBinder crossContextBinder;

		public InjectionBinder(InjectionBinder crossContextBinder)
		{
			this.crossContextBinder = crossContextBinder ?? this;
			injector = new Injector(this);
		}

		public IInjector injector { get; private set; }
		public IInjectionBinder CrossContextBinder { get { return crossContextBinder; } }

		public IInjectionBinding Bind<T>() { return Bind(typeof(T)); }
		public IInjectionBinding Bind(Type key) { return new InjectionBinding(this, key); }

		internal void Put(InjectionBinding b)
		{
			InjectionBinding old;
			if (bindings.TryGetValue((b.key, b.name), out old) && old != b) b.previous = old;
			bindings[(b.key, b.name)] = b;
		}

		internal void Remove(InjectionBinding b)
		{
			InjectionBinding old;
			if (bindings.TryGetValue((b.key, b.name), out old) && old == b) bindings.Remove((b.key, b.name));
		}

		public IInjectionBinding GetBinding<T>(object name = null) { return GetBinding(typeof(T), name); }

		public IInjectionBinding GetBinding(Type key, object name = null)
		{
			InjectionBinding b;
			if (bindings.TryGetValue((key, name), out b) || crossContextBinder.bindings.TryGetValue((key, name), out b)) return b;
			return null;
		}

		public T GetInstance<T>(object name = null) { return (T) GetInstance(typeof(T), name); }

		public object GetInstance(Type key, object name = null)
		{
			IInjectionBinding b = GetBinding(key, name);
			if (b == null) throw new InjectionException("nothing is bound to " + key.FullName + (name == null ? "" : " named " + name));
			return injector.Instantiate(b);
		}

		public void Unbind<T>(object name = null) { Unbind(typeof(T), name); }

		public void Unbind(Type key, object name = null)
		{
			if (!bindings.Remove((key, name))) crossContextBinder.bindings.Remove((key, name));
		}

		public IEnumerable<IInjectionBinding> GetAllBindingsOf<T>()
		{
			IEnumerable<InjectionBinding> all = crossContextBinder == this ? bindings.Values : bindings.Values.Concat(crossContextBinder.bindings.Values);
			return all.Where(b => typeof(T).IsAssignableFrom(b.ConcreteType)).Cast<IInjectionBinding>().ToList();
		}
	}

	public class Injector : IInjector
	{
		static readonly Dictionary<Type, List<(MemberInfo member, Type type, object name)>> slots = new Dictionary<Type, List<(MemberInfo, Type, object)>>();
		static readonly Dictionary<Type, List<MethodInfo>> postConstructs = new Dictionary<Type, List<MethodInfo>>();
		const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public Injector(IInjectionBinder binder) { this.binder = binder; }

		public IInjectionBinder binder { get; private set; }

		public object Inject(object target) { return Inject(target, null); }
		/// <summary>
		/// The flag is ignored in this stub: both overloads only fill [Inject] members and run
		/// [PostConstruct] methods on the given object, whereas StrangeIoC's Injector performs
		/// constructor injection first when attemptConstructorInjection is true.
		/// </summary>
		public object Inject(object target, bool attemptConstructorInjection) { return Inject(target, null); }

		// Values are handed out as they are; a singleton is created, stored, then injected, once. The context that
		// made a binding builds its instances (so a cross-context one sees that context's bindings).
		public object Instantiate(IInjectionBinding binding)
		{
			InjectionBinding b = (InjectionBinding) binding;
			if (b.isValue) return b.value;
			if (b.owner.injector != this) return b.owner.injector.Instantiate(b);
			if (b.isSingleton)
			{
				InjectionBinding p = b.previous;
				if (b.instance == null && p != null && p.isSingleton && !p.isValue && p.ConcreteType == b.ConcreteType) b.instance = p.instance;
				b.previous = null;
				if (b.instance != null) return b.instance;
			}
			object o = Create(b.ConcreteType);
			if (b.isSingleton) b.instance = o;
			return Inject(o, null);
		}

		internal object Make(Type type, Dictionary<Type, object> values) { return Inject(Create(type), values); }

		object Create(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			ConstructorInfo c = t.GetConstructors().OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			if (c == null) throw new InjectionException("cannot create " + t.FullName + " (bind it To a class with a public constructor)");
			return c.Invoke(BindingFlags.DoNotWrapExceptions, null, c.GetParameters().Select(p => binder.GetInstance(p.ParameterType)).ToArray(), null);
		}

		// values: the dispatched values of a signal, injected by their type into unnamed [Inject] members.
		internal object Inject(object target, Dictionary<Type, object> values)
		{
			Type t = target.GetType();
			foreach (var s in Slots(t))
			{
				object v;
				if (s.name != null || values == null || !values.TryGetValue(s.type, out v))
				{
					IInjectionBinding b = binder.GetBinding(s.type, s.name);
					if (b == null)
						throw new InjectionException("nothing is bound to " + s.type.FullName + (s.name == null ? "" : " named " + s.name) + " for [Inject] " + t.FullName + "." + s.member.Name);
					v = Instantiate(b);
				}
				PropertyInfo p = s.member as PropertyInfo;
				if (p != null) p.SetValue(target, v, BindingFlags.DoNotWrapExceptions, null, null, null);
				else ((FieldInfo) s.member).SetValue(target, v);
			}
			foreach (MethodInfo m in PostConstructs(t)) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			if (target is strange.extensions.mediation.impl.View) ((strange.extensions.mediation.impl.View) target).injected = true;
			return target;
		}

		static List<(MemberInfo member, Type type, object name)> Slots(Type t)
		{
			List<(MemberInfo member, Type type, object name)> list;
			if (slots.TryGetValue(t, out list)) return list;
			list = new List<(MemberInfo, Type, object)>();
			for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
				foreach (MemberInfo m in x.GetMembers(All))
				{
					InjectAttribute a = m.GetCustomAttribute<InjectAttribute>();
					if (a == null) continue;
					if (m is PropertyInfo) list.Add((m, ((PropertyInfo) m).PropertyType, a.name));
					else if (m is FieldInfo) list.Add((m, ((FieldInfo) m).FieldType, a.name));
				}
			return slots[t] = list;
		}

		// Base classes' methods first; an overridden method once.
		static List<MethodInfo> PostConstructs(Type t)
		{
			List<MethodInfo> list;
			if (postConstructs.TryGetValue(t, out list)) return list;
			list = new List<MethodInfo>();
			var seen = new HashSet<MethodInfo>();
			for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
				list.InsertRange(0, x.GetMethods(All).Where(m => Attribute.IsDefined(m, typeof(PostConstructAttribute)) && seen.Add(m.GetBaseDefinition())));
			return postConstructs[t] = list;
		}
	}
}

namespace strange.extensions.implicitBind.api
{
	public interface IImplicitBinder
	{
		void ScanForAnnotatedClasses(string[] usingNamespaces);
	}
}

// The project's copy of StrangeIoC kept the implicit binder in this namespace (NativeShopService imports it).
namespace Assets.Scripts.Billiards.StrangeIoC.extensions.implicitBind
{
	using strange.extensions.implicitBind.api;

	// Binds each [Implements(I, scope)] class in the given namespaces as a singleton of I, unless I is bound already.
	public class ImplicitBinder : IImplicitBinder
	{
		readonly IInjectionBinder injectionBinder;

		public ImplicitBinder(IInjectionBinder injectionBinder) { this.injectionBinder = injectionBinder; }

		public void ScanForAnnotatedClasses(string[] usingNamespaces)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic))
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				foreach (Type t in types)
				{
					if (t.Namespace == null || !usingNamespaces.Any(n => t.Namespace == n || t.Namespace.StartsWith(n + "."))) continue;
					foreach (ImplementsAttribute i in t.GetCustomAttributes(typeof(ImplementsAttribute), false))
					{
						Type key = i.DefaultInterface ?? t;
						if (injectionBinder.GetBinding(key) != null) continue;
						IInjectionBinding b = injectionBinder.Bind(key).To(t).ToSingleton();
						if (i.Scope == InjectionBindingScope.CROSS_CONTEXT) b.CrossContext();
					}
				}
			}
		}
	}
}
