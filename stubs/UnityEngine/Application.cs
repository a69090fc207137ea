// Stand-in for Unity's engine: logging, player prefs, application and device state, input, screen and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error, Warning, Log, Exception }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English = 10, Polish = 30 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum KeyCode { None = 0, Escape = 27 }

	// Writes to the console; errors and exceptions go to standard error.
	public class Logger
	{
		public bool logEnabled = true;
		public void Log(LogType type, object message)
		{
			string s = message == null ? "Null" : message.ToString();
			// Listeners are told before logEnabled is checked, so they hear messages even with
			// logging off; in Unity a logger with logEnabled off passes nothing on, and
			// logMessageReceived is not raised.
			Application.LogReceived(s, type);
			if (!logEnabled) return;
			if (type == LogType.Log) Console.Out.WriteLine(s);
			else if (type == LogType.Warning) Console.Out.WriteLine("Warning: " + s);
			else Console.Error.WriteLine(type + ": " + s);
		}
	}

	public static class Debug
	{
		static readonly Logger log = new Logger();
		public static Logger logger { get { return log; } }
		public static void Log(object message) { log.Log(LogType.Log, message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { log.Log(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { log.Log(LogType.Error, message); }
		public static void LogException(Exception exception) { log.Log(LogType.Exception, exception); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T def) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public static class Application
	{
		/// <summary>
		/// This is a settable field that starts as Android, whereas in Unity it is a read-only
		/// property naming the platform the player really runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static readonly List<string> OpenedURLs = new List<string>();
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool QuitRequested;
		/// <summary>
		/// Always false in this stub, where Unity gives true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string productName = "Billiards";
		public static ThreadPriority backgroundLoadingPriority { get; set; }
		/// <summary>
		/// Only records the URL, where Unity hands it to the device to open.
		/// </summary>
		public static void OpenURL(string url) { OpenedURLs.Add(url); }
		/// <summary>
		/// Only sets QuitRequested, where Unity shuts the player down.
		/// </summary>
		public static void Quit() { QuitRequested = true; }
		// Told of each logged message, also while the game has logging turned off
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		/// <summary>
		/// The stack trace handed to listeners is always empty here, where Unity passes the
		/// message's stack trace.
		/// </summary>
		internal static void LogReceived(string message, LogType type) { if (logMessageReceived != null) logMessageReceived(message, "", type); }
	}

	public sealed class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return new System.Text.UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	// Text assets come from <output>/Resources/<path>.txt|.json|.bytes|.xml; every other asset is a blank
	// placeholder of the asked type, named after the last part of the path, loaded once per path and type.
	// A GameObject (prefab) placeholder is an asset: its behaviours run only in the copies made by Instantiate.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (type == typeof(Object))
			{
				Object text = Load(path, typeof(TextAsset));
				if (text != null) return text;
				type = typeof(GameObject);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = (GameObject)Load(path, typeof(GameObject));
				// A prefab placeholder lacking the component gets one added here, whereas Unity's
				// Resources.Load gives null when the asset has no component of the asked type.
				return prefab.GetComponent(type) ?? prefab.AddComponent(type);
			}
			string key = type.FullName + ":" + path;
			Object o;
			if (loaded.TryGetValue(key, out o)) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string e in textExtensions)
				{
					string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + e);
					if (File.Exists(f)) { o = new TextAsset(File.ReadAllBytes(f)); break; }
				}
			// Unity gives null for any path without an asset; in this stub only a missing
			// TextAsset does.
			if (o == null)
			{
				if (type == typeof(TextAsset)) return null;
				if (type.IsAssignableFrom(typeof(GameObject))) o = new GameObject(name, false);
				else o = (Object)Activator.CreateInstance(type, true);
			}
			o.name = name;
			return loaded[key] = o;
		}
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		/// <summary>
		/// Loads at once and returns a request that is already done, where Unity loads in the
		/// background and completes on a later frame.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type), isDone = true }; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static float dpi = 320;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool fullScreen = true;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public struct Touch
	{
		public Vector2 position;
	}

	// No device input: the caller may set the state a frame should see.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static bool multiTouchEnabled = true;
		public static readonly HashSet<int> MouseButtonsHeld = new HashSet<int>(), MouseButtonsDown = new HashSet<int>(), MouseButtonsUp = new HashSet<int>();
		public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButton(int b) { return MouseButtonsHeld.Contains(b); }
		public static bool GetMouseButtonDown(int b) { return MouseButtonsDown.Contains(b); }
		public static bool GetMouseButtonUp(int b) { return MouseButtonsUp.Contains(b); }
		public static bool GetKeyUp(KeyCode k) { return KeysUp.Contains(k); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				// A hash of the machine name, so it is the same on every run on one machine, where
				// Unity reads an identifier of the device.
				uint h = 2166136261;
				foreach (char c in Environment.MachineName) h = (h ^ c) * 16777619;
				return h.ToString("x8");
			}
		}
		public static string deviceModel = "Stand-in Phone";
		public static string operatingSystem = "Android OS 7.0 / API-24";
		public static DeviceType deviceType = DeviceType.Handheld;
	}

	public static class QualitySettings
	{
		public static string[] names = { "SD", "HD" };
		public static int level, antiAliasing;
		public static void SetQualityLevel(int index) { level = index; }
	}

	// No Java VM: every Java object is empty (calls answer 0/null, objects are empty objects).
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		static T Empty<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default(T); }
		public T Call<T>(string methodName, params object[] args) { return Empty<T>(); }
		public T Get<T>(string fieldName) { return Empty<T>(); }
		public T GetStatic<T>(string fieldName) { return Empty<T>(); }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

// Imported by two table files; no member of it is called.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}
