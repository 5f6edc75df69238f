// Stand-in for the Unity engine's player loop and its static services (UnityEngine): the frame
// loop a host drives, Time, Input, Screen, Application, PlayerPrefs, Debug and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>The host's surface: scenes, frames and the input of the next frame.</summary>
	public static class Engine
	{
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<Coroutine> _coroutines = new List<Coroutine>();
		internal static int _suspendWake;
		internal static int _frameCount;
		static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		internal static string _pendingLevel;
		static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>What OnGUI drew in the last frame, one line an item.</summary>
		public static List<string> Drawn = new List<string>();

		public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

		/// <summary>The active objects of the scene, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return _objects.Where(go => go._active && !go._destroyed).ToList(); } }

		/// <summary>Takes an object and its children out of the scene, to be instantiated later.</summary>
		public static GameObject Prefab(GameObject go)
		{
			_objects.Remove(go);
			foreach (Transform child in go.transform._children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Destroys every object but the DontDestroyOnLoad ones and builds the named scene.</summary>
		public static void Load(string name)
		{
			_pendingLevel = null;
			foreach (GameObject go in _objects.ToArray())
				if (!go._persistent && go.transform._parent == null) DestroyObject(go);
			if (!_scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return;
			}
			int first = _objects.Count;
			_suspendWake++;
			try { build(); }
			finally { _suspendWake--; }
			foreach (GameObject go in _objects.Skip(first).ToArray()) Wake(go, false);
		}

		public static void SetMouse(Vector3 position, bool held)
		{
			Input._mousePosition = position;
			Input._held = held;
		}

		public static void PressKey(KeyCode key) { Input._keys.Add(key); }

		public static void SetTouches(params Touch[] touches) { Input._touches = touches; }

		/// <summary>Runs one frame of the given length in seconds of unscaled time.</summary>
		public static void Step(float seconds)
		{
			_frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time._time += Time.deltaTime;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
				if (!mb._started && Runs(mb)) { mb._started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in scripts) if (mb._started && Runs(mb)) Call(mb, "Update");
			foreach (Coroutine co in _coroutines.ToArray())
			{
				if (co._done || !Runs(co._owner, false)) { _coroutines.Remove(co); continue; }
				if (co._frame < _frameCount && Time._time + 1e-6 >= co._resumeAt) co.Step();
			}
			_coroutines.RemoveAll(co => co._done);
			foreach (MonoBehaviour mb in Scripts()) if (mb._started && Runs(mb)) Call(mb, "LateUpdate");
			Drawn.Clear();
			// OnGUI runs once per script per frame here, while Unity calls it once for each GUI
			// event (layout, repaint and input), so several times in a frame.
			foreach (MonoBehaviour mb in Scripts())
			{
				GUI.matrix = Matrix4x4.identity;
				GUI.color = Color.white;
				if (mb._started && Runs(mb)) Call(mb, "OnGUI");
			}
			Input._prevHeld = Input._held;
			Input._keys.Clear();
			Input._touches = new Touch[0];
			if (_pendingLevel != null) Load(_pendingLevel);
		}

		/// <summary>OnApplicationQuit on every script, then PlayerPrefs saved.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Scripts()) Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static List<MonoBehaviour> Scripts()
		{
			return Objects.SelectMany(go => go._components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Runs(MonoBehaviour mb, bool needEnabled = true)
		{
			return !mb.IsDead && mb.gameObject._active && (!needEnabled || mb.enabled);
		}

		/// <summary>Awake, then OnEnable, for the scripts of an active object that have not woken.</summary>
		internal static void Wake(GameObject go, bool children = true)
		{
			if (_suspendWake > 0 || go._destroyed) return;
			if (go._active)
			{
				foreach (Component c in go._components.ToArray())
				{
					if (c is AudioSource source && !source._awoken)
					{
						source._awoken = true;
						if (source.playOnAwake && source.clip != null) source.Play();
					}
					if (!(c is MonoBehaviour mb) || mb.IsDead || !go._active) continue;
					if (!mb._awoken) { mb._awoken = true; Call(mb, "Awake"); }
					if (mb.enabled && !mb._enableCalled && !mb.IsDead && go._active) { mb._enableCalled = true; Call(mb, "OnEnable"); }
				}
			}
			if (children) foreach (Transform child in go.transform._children.ToArray()) Wake(child.gameObject);
		}

		internal static void Sleep(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour mb && mb._enableCalled) { mb._enableCalled = false; Call(mb, "OnDisable"); }
			_coroutines.RemoveAll(co => co._owner.gameObject == go);
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go._destroyed) return;
			foreach (Transform child in go.transform._children.ToArray()) DestroyObject(child.gameObject);
			if (go._active) Sleep(go);
			go._destroyed = true;
			go.transform.SetParentLocal(null);
			_objects.Remove(go);
		}

		internal static MethodInfo FindMethod(Type type, string name, object argument)
		{
			if (argument == null && _methods.TryGetValue((type, name), out MethodInfo cached)) return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0 || (p.Length == 1 && (argument == null || p[0].ParameterType.IsInstanceOfType(argument)))) { found = m; break; }
				}
			if (argument == null) _methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a script's message method if it has one; an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, null);
			if (m != null && m.GetParameters().Length == 0) Invoke(mb, m, null);
		}

		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		internal static double _time;
		public static float time { get { return (float)_time; } }
		public static float timeScale = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static Vector3 _mousePosition;
		internal static bool _held, _prevHeld;
		internal static HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		internal static Touch[] _touches = new Touch[0];

		public static Vector3 mousePosition { get { return _mousePosition; } }
		/// <summary>
		/// Only button 0 ever reads as held, pressed or released in this stub; Unity reports the
		/// other mouse buttons as well.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && _held && !_prevHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && _held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !_held && _prevHeld; }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return _touches; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The stub gives a fixed 480 by 320 screen, which the host may assign; in Unity these are
		/// read-only and report the real screen's size.
		/// </summary>
		public static int width = 480;
		public static int height = 320;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The model name is fixed here, and the device's name and identifier come from the host
		/// machine; Unity reports the device itself.
		/// </summary>
		public static string deviceModel { get { return "StandIn Phone"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceUniqueIdentifier { get { return "standin-" + Environment.MachineName; } }
	}

	public enum RuntimePlatform { WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android }

	public enum SystemLanguage { English }

	public static class Application
	{
		/// <summary>
		/// The platform is always Android and the language always English, where Unity reports the
		/// platform the player runs on and the system's language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		/// <summary>The scene is built at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel " + name);
			Engine._pendingLevel = name;
		}
	}

	/// <summary>Kept in the JSON file that the UNITY_PLAYERPREFS setting names (PlayerPrefs.json by default).</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in a JSON file, under the working directory unless UNITY_PLAYERPREFS names
		/// another path; Unity keeps PlayerPrefs in each platform's own store.
		/// </summary>
		public static string FilePath = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json";
		static Dictionary<string, string> _values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
					_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return _values;
			}
		}

		/// <summary>Drops what is in memory, so the next read loads the file again.</summary>
		public static void Reload() { _values = null; }

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
	}

	public static class Debug
	{
		/// <summary>
		/// Always true in this stub; Unity gives true only in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Only prints a line; in Unity this pauses the editor.
		/// </summary>
		public static void Break() { Console.WriteLine("Debug.Break"); }
	}

	public class MissingComponentException : Exception
	{
		public MissingComponentException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}
}
