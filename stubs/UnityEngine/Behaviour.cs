// Stand-in for Unity's engine: behaviours, their life cycle, coroutines, Invoke, time and the frame loop (Host).
// Host.Frame() runs one frame: Start for new behaviours, Update, Invoke timers, coroutines, the FrameUpdate
// event, LateUpdate, end-of-frame coroutines, then the pending Destroy calls. Time advances only by frames.
// Host.Focus(focused) sends OnApplicationFocus, as the device does when the app gains or loses the focus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[NonSerialized] internal bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour && go != null && go.live) ((MonoBehaviour)this).Sync();
			}
		}
		public bool isActiveAndEnabled { get { return on && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, enabledCalled, started;

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo Method(Type type, string name, int arity = 0)
		{
			Dictionary<string, MethodInfo> d;
			if (!methods.TryGetValue(type, out d)) methods[type] = d = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (d.TryGetValue(name + arity, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && x.GetParameters().Length == arity && !x.IsGenericMethodDefinition) { m = x; break; }
			return d[name + arity] = m;
		}

		// Calls a message method (private or public) by name, as the engine does; an exception is logged.
		internal object Call(string name, params object[] args)
		{
			MethodInfo m = Method(GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}
		internal void CallStart()
		{
			started = true;
			IEnumerator e = Call("Start") as IEnumerator;
			if (e != null) StartCoroutine(e);
		}

		internal void Sync()
		{
			if (destroyed || go == null) return;
			if (go.activeInHierarchy && !awoken)
			{
				awoken = true;
				Call("Awake");
				if (destroyed) return;
			}
			bool want = enabled && go.activeInHierarchy;
			if (want && !enabledCalled) { enabledCalled = true; Call("OnEnable"); }
			else if (!want && enabledCalled) { enabledCalled = false; Call("OnDisable"); }
			if (!go.activeInHierarchy) StopAllCoroutines();
		}

		bool dying;

		// A destroyed object's behaviours all get OnDisable and OnDestroy before any of its components goes away.
		internal override void Dying()
		{
			if (dying) return;
			dying = true;
			if (enabledCalled) { enabledCalled = false; Call("OnDisable"); }
			if (awoken) Call("OnDestroy");
		}

		internal override void Kill()
		{
			if (destroyed) return;
			Dying();
			StopAllCoroutines();
			CancelInvoke();
			base.Kill();
			Host.behaviours.Remove(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (go == null ? "" : go.name) + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Host.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines.ToArray()) if (c.owner == this) c.Stop(); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		/// <summary>
		/// A repeatRate of 0 makes the method run once, as Invoke does; Unity rejects such a
		/// near-zero repeat rate in InvokeRepeating with an exception.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Invocation { owner = this, name = methodName, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
	}

	class Invocation
	{
		public MonoBehaviour owner;
		public string name;
		public float at, rate;
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		float until;
		int frame;
		bool endOfFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			Host.coroutines.Remove(this);
		}

		internal bool Ready(bool endPhase)
		{
			if (done) return false;
			if (endOfFrame) return endPhase && Time.frameCount >= frame;
			if (endPhase) return false;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (Time.frameCount <= frame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}

		// Runs the routine (and the routines it yields) up to its next wait.
		internal void Advance()
		{
			while (!done)
			{
				if (stack.Count == 0) { Stop(); Finished(); return; }
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Debug.LogException(x); Stop(); Finished(); return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine && ((Coroutine)y).done) continue;
				wait = y;
				frame = Time.frameCount;
				endOfFrame = y is WaitForEndOfFrame;
				if (endOfFrame && !Host.inFrame) frame++;
				if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		void Finished()
		{
			foreach (Coroutine c in Host.coroutines.ToArray()) if (c.wait == this && !c.done) c.Advance();
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A yielded CustomYieldInstruction is run as a nested routine: it waits while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1 : 0; } }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame lasts exactly Host.FrameTime before scaling, not the measured time between
		/// frames as in Unity.
		/// </summary>
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
		/// <summary>
		/// No smoothing in this stub: it equals deltaTime, where Unity smooths it over recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return Host.FrameTime; } }
	}

	public static class Host
	{
		public static float FrameTime = 1f / 60f;
		public static event Action FrameUpdate;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static bool inFrame;

		public static void Frame()
		{
			inFrame = true;
			Time.frameCount++;
			Time.time += Time.deltaTime;
			MonoBehaviour[] bs = behaviours.ToArray();
			foreach (MonoBehaviour b in bs) if (!b.started && b.isActiveAndEnabled && !b.destroyed) b.CallStart();
			foreach (MonoBehaviour b in bs) if (b.started && b.isActiveAndEnabled && !b.destroyed) b.Call("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.at) continue;
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				i.owner.Call(i.name);
			}
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(false)) c.Advance();
			if (FrameUpdate != null) FrameUpdate();
			foreach (MonoBehaviour b in bs) if (b.started && b.isActiveAndEnabled && !b.destroyed) b.Call("LateUpdate");
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(true)) c.Advance();
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					d.Key.Kill();
				}
			inFrame = false;
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		// The application gains or loses the focus: OnApplicationFocus on each active behaviour.
		public static void Focus(bool focused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.isActiveAndEnabled && !b.destroyed) b.Call("OnApplicationFocus", focused);
		}

		// Forgets every object, behaviour, coroutine, timer and loaded asset, and starts the clock again.
		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Time.frameCount = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Random.InitState(0);
			Resources.loaded.Clear();
		}
	}
}
