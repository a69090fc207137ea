// Stand-in for Unity's engine: Object, GameObject, Component and the Transform hierarchy.
// Every GameObject carries a RectTransform as its transform (a Transform that also has the UI rect values).
// Objects made by Resources.Load are assets: they run no life cycle until they are instantiated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] int id = ++lastId;
		[NonSerialized] string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o == null ? destroyed : o is Object && this == (Object)o; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Clone(original, null, false); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false); }
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Clone(original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays); }

		// A deep copy of the object's GameObject tree: components get the serialized field values of the original
		// (public or [SerializeField] fields; all fields of the engine's own components), with references to objects
		// inside the copied tree pointing to the copies. Awake/OnEnable run once the copy is in place.
		static Object Clone(Object original, Transform parent, bool worldStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (src == null)
			{
				// For an object that belongs to no GameObject tree, the copy is a shallow
				// MemberwiseClone. Every field, serialized or not, is copied, and reference fields
				// stay shared with the original, whereas Unity builds the copy from the serialized
				// data.
				Object o = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				o.id = ++lastId;
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, map);
			foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
				if (p.Key is Component && !(p.Key is Transform))
					CopyFields(p.Key, p.Value, map, p.Key.GetType().Assembly == typeof(Object).Assembly);
			copy.name = src.name + "(Clone)";
			if (parent != null) copy.transform.Attach(parent, worldStays);
			copy.GoLive();
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, false);
			g.tag = src.tag;
			g.layer = src.layer;
			g.active = src.active;
			map[src] = g;
			map[src.transform] = g.transform;
			CopyFields(src.transform, g.transform, map, true);
			for (int i = 1; i < src.comps.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(src.comps[i].GetType(), true);
				c.go = g;
				g.comps.Add(c);
				map[src.comps[i]] = c;
				if (c is Behaviour) ((Behaviour)c).on = ((Behaviour)src.comps[i]).on;
			}
			foreach (Transform ch in src.transform.children)
			{
				GameObject cg = CopyTree(ch.gameObject, map);
				cg.transform.parentT = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}

		static readonly Type[] stopTypes = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
		{
			for (Type t = src.GetType(); Array.IndexOf(stopTypes, t) < 0; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !all && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					bool ok;
					object v = CopyValue(f.GetValue(src), map, out ok);
					if (ok) f.SetValue(dst, v);
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map, out bool ok)
		{
			ok = true;
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Delegate) { ok = false; return null; }
			if (v is Array)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { bool e; object x = CopyValue(a.GetValue(i), map, out e); if (e) n.SetValue(x, i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) { bool e; object y = CopyValue(x, map, out e); if (e) n.Add(y); }
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System."))
			{
				object n;
				try { n = Activator.CreateInstance(t, true); }
				catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(t); }
				CopyFields(v, n, map, t.Assembly == typeof(Object).Assembly);
				return n;
			}
			ok = false;
			return null;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal virtual void Kill() { destroyed = true; }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var l = new List<Object>();
			foreach (GameObject g in Host.objects.ToArray())
				if (g.activeInHierarchy)
				{
					if (type.IsInstanceOfType(g)) l.Add(g);
					foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) l.Add(c);
				}
			return l.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool live, active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool live)
		{
			this.name = name;
			var t = new RectTransform();
			t.go = this;
			comps.Add(t);
			this.live = live;
			if (live) Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return live && !destroyed && ActiveChain; } }
		internal bool ActiveChain { get { return active && (transform.parentT == null || transform.parentT.gameObject.ActiveChain); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Sync();
		}

		// Brings the behaviours' state in line with activeInHierarchy/enabled: Awake, OnEnable, OnDisable.
		internal void Sync()
		{
			if (!live || destroyed) return;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).Sync();
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.Sync();
		}

		internal void GoLive()
		{
			Mark();
			Sync();
		}
		void Mark()
		{
			live = true;
			Host.objects.Add(this);
			foreach (Component c in comps) if (c is MonoBehaviour) Host.behaviours.Add((MonoBehaviour)c);
			foreach (Transform ch in transform.children) ch.gameObject.Mark();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type.IsAssignableFrom(typeof(RectTransform))) return transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && live)
			{
				Host.behaviours.Add(b);
				b.Sync();
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Cast<T>(Collect(typeof(T), 0, true)); }
		public Component[] GetComponents(Type type) { return Collect(type, 0, true).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
		public Component GetComponentInChildren(Type type) { Component[] a = GetComponentsInChildren(type); return a.Length > 0 ? a[0] : null; }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), 1, includeInactive)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, 1, includeInactive).ToArray(); }
		public T GetComponentInParent<T>() { T[] a = GetComponentsInParent<T>(); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), -1, includeInactive)); }
		public Component GetComponentInParent(Type type) { List<Component> l = Collect(type, -1, false); return l.Count > 0 ? l[0] : null; }

		static T[] Cast<T>(List<Component> l)
		{
			T[] a = new T[l.Count];
			for (int i = 0; i < a.Length; i++) a[i] = (T)(object)l[i];
			return a;
		}

		// dir 0: this object only; 1: this and its children depth first; -1: this and its parents
		List<Component> Collect(Type type, int dir, bool inactive)
		{
			var l = new List<Component>();
			if (dir < 0)
			{
				for (Transform t = transform; t != null; t = t.parentT)
					if (inactive || t.gameObject.ActiveChain) t.gameObject.Add(type, l);
			}
			else if (dir == 0) Add(type, l);
			else Walk(type, inactive, l);
			return l;
		}
		void Add(Type type, List<Component> l) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) l.Add(c); }
		void Walk(Type type, bool inactive, List<Component> l)
		{
			if (!inactive && !ActiveChain) return;
			Add(type, l);
			foreach (Transform ch in transform.children) ch.gameObject.Walk(type, inactive, l);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject g in Host.objects)
					if (g.transform.parentT == null && g.name == p[0] && g.activeInHierarchy)
					{
						if (p.Length == 1) return g;
						Transform t = g.transform.Find(p[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject g in Host.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal override void Kill()
		{
			if (destroyed) return;
			foreach (Component c in comps.ToArray()) c.Dying();
			foreach (Component c in comps.ToArray()) if (!(c is Transform)) c.Kill();
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.Kill();
			transform.Attach(null, true);
			destroyed = transform.destroyed = true;
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return go.GetComponentsInParent<T>(includeInactive); }
		public Component GetComponentInParent(Type type) { return go.GetComponentInParent(type); }

		internal virtual void Dying() { }

		internal override void Kill()
		{
			destroyed = true;
			if (go != null) go.comps.Remove(this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
		public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Attach(p, worldPositionStays);
			go.Sync();
		}
		internal void Attach(Transform p, bool worldStays)
		{
			Vector3 wp = position, sc = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (!worldStays) return;
			position = wp;
			rotation = wr;
			ls = p == null ? sc : new Vector3(Div(sc.x, p.lossyScale.x), Div(sc.y, p.lossyScale.y), Div(sc.z, p.lossyScale.z));
		}

		// A child by name, or by a path of names separated by '/'
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string s in n.Split('/'))
			{
				t = s == ".." ? t.parentT : t.children.Find(c => c.name == s);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		internal override void Kill() { }

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);

		// The anchored position is kept as the local position (anchors are not laid out).
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		Vector2 ParentSize { get { RectTransform p = parentT as RectTransform; return p == null ? Vector2.zero : p.rect.size; } }
		public Rect rect
		{
			get
			{
				Vector2 s = sizeDelta + Vector2.Scale(ParentSize, anchorMax - anchorMin);
				return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
			}
		}
		public void GetLocalCorners(Vector3[] c)
		{
			Rect r = rect;
			c[0] = new Vector3(r.xMin, r.yMin);
			c[1] = new Vector3(r.xMin, r.yMax);
			c[2] = new Vector3(r.xMax, r.yMax);
			c[3] = new Vector3(r.xMax, r.yMin);
		}
		public void GetWorldCorners(Vector3[] c)
		{
			GetLocalCorners(c);
			for (int i = 0; i < 4; i++) c[i] = TransformPoint(c[i]);
		}
	}
}
