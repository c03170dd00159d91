// A stand-in for Unity, not the engine: only the members that src/ and the player call, and
// Engine, the host's loop that Unity runs for a loaded scene. No renderer, physics or editor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Finds active objects only, as Unity does.
		/// </summary>
		public static Object FindObjectOfType(Type type) {
			return Engine.Active().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
		public static T FindObjectOfType<T>() where T : Object {
			return (T) FindObjectOfType(typeof(T));
		}
	}

	public class GameObject : Object {
		public GameObject parent;
		bool active = true;
		internal List<Component> components = new List<Component>();
		public GameObject(string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			Engine.objects.Add(this);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (parent == null || parent.activeInHierarchy); } }
		/// <summary>
		/// Once the scene has loaded, what this brings into the active hierarchy gets Awake (the
		/// first time) and OnEnable.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (Engine.loaded && !was && activeInHierarchy)
				foreach (GameObject g in Engine.Active().Where(g => g.IsIn(this)).ToList())
					if (g.activeInHierarchy)
						g.Enable();
		}
		public bool IsIn(GameObject other) {
			return this == other || (parent != null && parent.IsIn(other));
		}
		internal void Enable() {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				m.Enable();
		}
		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		bool awake;
		internal bool started;
		internal void Enable() {
			if (!awake) {
				awake = true;
				Call("Awake");
			}
			Call("OnEnable");
		}
		internal void Call(string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, null);
		}
		/// <summary>
		/// Calls the method once that much game time has passed.
		/// </summary>
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(Tuple.Create(this, methodName, Engine.time + time));
		}
		/// <summary>
		/// Writes to the log, stderr.
		/// </summary>
		public static void print(object message) {
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>
	/// The host's part: the scene's objects, Awake and OnEnable at load, then each frame Start
	/// once, Update, and the Invokes that are due.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
		internal static bool loaded;
		internal static double time;
		internal static Action afterFrame;
		public static IEnumerable<GameObject> Active() {
			return objects.Where(g => g.activeInHierarchy);
		}
		/// <summary>
		/// Drops the last scene's objects and reads the saved PlayerPrefs, as a start does.
		/// </summary>
		public static void NewScene() {
			objects.Clear();
			invokes.Clear();
			loaded = false;
			PlayerPrefs.Read();
		}
		public static void Load() {
			loaded = true;
			foreach (GameObject g in Active().ToList())
				if (g.activeInHierarchy)
					g.Enable();
		}
		public static void Frame(float seconds) {
			Time.deltaTime = seconds;
			time += seconds;
			List<MonoBehaviour> live = Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour m in live.Where(m => !m.started)) {
				m.started = true;
				m.Call("Start");
			}
			foreach (MonoBehaviour m in live)
				if (m.gameObject.activeInHierarchy)
					m.Call("Update");
			// A little slack, so that float steps adding up to the delay count as having reached it.
			foreach (var due in invokes.Where(i => i.Item3 <= time + 1e-4).ToList()) {
				invokes.Remove(due);
				due.Item1.Call(due.Item2);
			}
			Action after = afterFrame;
			afterFrame = null;
			if (after != null)
				after();
			Input.down.Clear();
		}
	}

	public enum KeyCode { Backspace }

	public static class Input {
		/// <summary>
		/// The keys down in this frame, by Unity's names ("a", "backspace").
		/// </summary>
		public static HashSet<string> down = new HashSet<string>();
		public static bool GetKeyDown(string name) {
			return down.Contains(name);
		}
		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key.ToString().ToLower());
		}
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, a line "key=value" each.
	/// </summary>
	public static class PlayerPrefs {
		const string SaveFile = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		internal static void Read() {
			prefs = File.Exists(SaveFile)
				? File.ReadAllLines(SaveFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
				: new Dictionary<string, int>();
		}
		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return prefs.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) {
			prefs[key] = value;
			File.WriteAllLines(SaveFile, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Random {
		static System.Random random = new System.Random();
		/// <summary>
		/// From min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// Plays nothing: it keeps the last trigger or integer that it was given, for the screen.
	/// </summary>
	public class Animator : Component {
		public string state = string.Empty;
		public void SetTrigger(string name) {
			state = name;
		}
		public void SetInteger(string name, int value) {
			state = name + "=" + value;
		}
	}

	public class Sprite : Object {
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>
		/// Reads Resources/PATH.txt beside the program, where the build puts src/Resources.
		/// </summary>
		public static T Load<T>(string path) where T : Object {
			return new TextAsset { name = path, text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) } as T;
		}
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		Action listeners;
		public void AddListener(Action call) {
			listeners += call;
		}
		public void Invoke() {
			if (listeners != null)
				listeners();
		}
	}

	public class UnityEvent<T> {
		Action<T> listeners;
		public void AddListener(Action<T> call) {
			listeners += call;
		}
		public void Invoke(T value) {
			if (listeners != null)
				listeners(value);
		}
	}
}
