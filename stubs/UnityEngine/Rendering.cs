// Stand-in for Unity's engine: rendering, sound, physics and canvas placeholders. Nothing is drawn, played or
// simulated: they keep the state scripts set and read. A camera maps screen to world with plain orthographic math.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Shader : Object
	{
		/// <summary>
		/// Find never fails in this stub: every name gives a new Shader, unlike Unity, which
		/// returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
		T Get<T>(string n) { object v; return props.TryGetValue(n, out v) ? (T)v : default(T); }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetTexture(string n, Texture t) { props[n] = t; }
		public void SetFloat(string n, float v) { props[n] = v; }
		public void SetVector(string n, Vector4 v) { props[n] = v; }
		public void SetTextureOffset(string n, Vector2 o) { props[n + "_ST"] = o; }
		public Vector2 GetTextureOffset(string n) { return Get<Vector2>(n + "_ST"); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		internal Texture2D() : this(64, 64) { }
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public Color GetPixel(int x, int y) { return pixels[Clamp(y, height) * width + Clamp(x, width)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		static int Clamp(int v, int n) { return v < 0 ? 0 : v >= n ? n - 1 : v; }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() { }
	}

	public class Sprite : Object
	{
		internal Sprite() : this(new Texture2D(), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), 100) { }
		Sprite(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			this.texture = texture;
			this.rect = rect;
			this.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			this.pixelsPerUnit = pixelsPerUnit;
		}
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(texture, rect, pivot, pixelsPerUnit); }
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds
		{
			get { return new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f)); }
		}
	}

	public class Font : Object { }
	public class AudioClip : Object { }

	// Keeps the play state; no sound is made.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, panStereo;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false once a clip that
		/// does not loop has played to its end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] bool own;
		public bool enabled = true;
		public int sortingOrder;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		// The renderer's own copy of its material, made on first use, as in Unity
		public Material material
		{
			get
			{
				// The copy keeps the source's name unchanged, whereas Unity's instance gets "
				// (Instance)" added to its name.
				if (!own) shared = shared == null ? new Material { name = "Default-Material" } : new Material(shared);
				own = true;
				return shared;
			}
			set { shared = value; own = true; }
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return new Bounds(transform.position, Vector3.zero);
				Bounds b = sprite.bounds;
				return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
			}
		}
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public List<Vector3> positions = new List<Vector3>();
		public void SetVertexCount(int count)
		{
			while (positions.Count > count) positions.RemoveAt(positions.Count - 1);
			while (positions.Count < count) positions.Add(Vector3.zero);
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, while in Unity a system that does not loop stops
		/// playing on its own.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		static Camera mainCamera;
		public float orthographicSize = 5;
		public float depth;
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		float? aspectSet;

		// The camera tagged MainCamera; the scene's main camera is made on first use when there is none.
		public static Camera main
		{
			get
			{
				if (mainCamera != null && mainCamera.isActiveAndEnabled && mainCamera.gameObject.tag == "MainCamera") return mainCamera;
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.gameObject.tag == "MainCamera") return mainCamera = c;
				// Unity returns null when no enabled camera is tagged MainCamera; this stub
				// instead creates one at z -10.
				GameObject g = new GameObject("Main Camera");
				g.tag = "MainCamera";
				g.transform.position = new Vector3(0, 0, -10);
				return mainCamera = g.AddComponent<Camera>();
			}
		}
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return aspectSet ?? (float)pixelWidth / pixelHeight; } set { aspectSet = value; } }
		float UnitsPerPixel { get { return 2 * orthographicSize / pixelHeight; } }
		public void Render() { }

		/// <summary>
		/// The mapping is always orthographic, though a Unity camera is perspective unless set
		/// otherwise, and there the result would depend on p.z.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
		public Ray ViewportPointToRay(Vector3 p) { return new Ray(ViewportToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
	}

	public class Canvas : Behaviour
	{
		Camera cam;
		public float scaleFactor = 1;
		public int sortingOrder;
		// A canvas whose camera was not set draws with the scene's main camera.
		public Camera worldCamera { get { return cam != null ? cam : Camera.main; } set { cam = value; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}

	public struct UIVertex
	{
		public Vector3 position, normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector2 uv0, uv1;
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 w = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			localPoint = rect.InverseTransformPoint(w);
			// Always true, unlike Unity, which returns false when the ray through the point misses
			// the rectangle's plane.
			return true;
		}
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 p;
			ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out p);
			return rect.rect.Contains(p);
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}
	public struct GradientAlphaKey
	{
		public float alpha, time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }
		// Linear blend between the keys around the time
		public Color Evaluate(float time)
		{
			Color c = Blend(colorKeys, k => k.time, k => k.color, time);
			c.a = Blend(alphaKeys, k => k.time, k => new Color(0, 0, 0, k.alpha), time).a;
			return c;
		}
		static Color Blend<K>(K[] keys, Func<K, float> t, Func<K, Color> v, float time)
		{
			K[] s = (K[])keys.Clone();
			Array.Sort(s, (a, b) => t(a).CompareTo(t(b)));
			if (time <= t(s[0])) return v(s[0]);
			for (int i = 1; i < s.Length; i++)
				if (time <= t(s[i])) return Color.Lerp(v(s[i - 1]), v(s[i]), Mathf.InverseLerp(t(s[i - 1]), t(s[i]), time));
			return v(s[s.Length - 1]);
		}
	}

	public static class GL
	{
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadPixelMatrix() { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public static class Graphics
	{
		public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
	}

	public class Collider : Component { }
	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
		public virtual bool OverlapPoint(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, bounds.center.z)); }
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds
		{
			// Rotation is ignored: the box stays axis-aligned at its unrotated size, so a rotated
			// collider's bounds and point test differ from Unity's, which follow the rotated
			// shape.
			get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y))); }
		}
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		public override Bounds bounds { get { float r = WorldRadius * 2; return new Bounds(transform.TransformPoint(offset), new Vector3(r, r)); } }
		public override bool OverlapPoint(Vector2 point) { return Vector2.Distance(point, bounds.center) <= WorldRadius; }
	}
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		public override Bounds bounds
		{
			get
			{
				if (points.Length == 0) return base.bounds;
				Bounds b = new Bounds(transform.TransformPoint(points[0] + offset), Vector3.zero);
				foreach (Vector2 p in points) b.Encapsulate(transform.TransformPoint(p + offset));
				return b;
			}
		}
		public override bool OverlapPoint(Vector2 point)
		{
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				Vector2 a = transform.TransformPoint(points[i] + offset), b = transform.TransformPoint(points[j] + offset);
				if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
			}
			return inside;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	// No physics simulation. Overlap queries test the active colliders' shapes; casts sweep a circle (radius 0 for
	// rays and lines) against the active circle and box colliders (a box as its axis-aligned bounds), nearest first,
	// a collider that holds the start at distance 0.
	public static class Physics2D
	{
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return CircleCastAll(origin, 0, direction, distance); }
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) { return CircleCastAll(start, 0, end - start, Vector2.Distance(start, end)); }
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance)
		{
			Vector2 d = direction.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Active(c => c is CircleCollider2D || c is BoxCollider2D))
			{
				Bounds b = c.bounds;
				Vector2 centre = b.center, min = b.min, max = b.max, point, normal = Vector2.zero;
				float t;
				if (c is CircleCollider2D)
				{
					Vector2 m = origin - centre;
					float reach = b.extents.x + radius, p = Vector2.Dot(m, d), q = m.sqrMagnitude - reach * reach;
					if (q > 0 && (p > 0 || p * p < q)) continue;
					t = Mathf.Max(0, -p - Mathf.Sqrt(Mathf.Max(0, p * p - q)));
					normal = (origin + d * t - centre).normalized;
					point = centre + normal * b.extents.x;
				}
				else
				{
					float enter = float.MinValue, exit = float.MaxValue;
					for (int axis = 0; axis < 2; axis++)
					{
						float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y;
						float lo = (axis == 0 ? min.x : min.y) - radius, hi = (axis == 0 ? max.x : max.y) + radius;
						if (Math.Abs(v) < 1e-6f) { if (o < lo || o > hi) exit = -1; continue; }
						float t1 = Math.Min((lo - o) / v, (hi - o) / v), t2 = Math.Max((lo - o) / v, (hi - o) / v);
						if (t1 > enter) { enter = t1; normal = axis == 0 ? new Vector2(-Math.Sign(v), 0) : new Vector2(0, -Math.Sign(v)); }
						exit = Math.Min(exit, t2);
					}
					if (enter > exit || exit < 0) continue;
					t = Math.Max(0, enter);
					Vector2 at = origin + d * t;
					point = new Vector2(Mathf.Clamp(at.x, min.x, max.x), Mathf.Clamp(at.y, min.y, max.y));
					if ((at - point).sqrMagnitude > 1e-10f) normal = (at - point).normalized;
				}
				if (t <= distance) hits.Add(new RaycastHit2D { collider = c, point = point, normal = normal, distance = t });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}
		static Collider2D[] Active(Func<Collider2D, bool> test)
		{
			var l = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) if (c.enabled && test(c)) l.Add(c);
			return l.ToArray();
		}
		public static Collider2D[] OverlapPointAll(Vector2 point) { return Active(c => c.OverlapPoint(point)); }
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return Active(c =>
			{
				Bounds b = c.bounds;
				if (c is CircleCollider2D) return Vector2.Distance(point, b.center) <= radius + b.extents.x;
				Vector2 q = new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y));
				return Vector2.Distance(point, q) <= radius;
			});
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Never hits anything, as no 3D physics is simulated, unlike Unity, which reports hits on
		/// 3D colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
	}
}
