// Stand-in for the Unity engine, the host of the game's scripts: the types and members that src/ calls,
// and the least engine loop that lets the scripts run. The host program drives it a frame at a time
// through Engine. No physics, rendering or audio: the host delivers collisions and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		internal bool _destroyed;

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a._destroyed;
			bool bNull = ReferenceEquals(b, null) || b._destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return this == other as Object; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object {
			return (T)(Object)Engine.Clone((GameObject)(Object)original, ((GameObject)(Object)original).transform.position);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)(Object)Engine.Clone((GameObject)(Object)original, position);
		}

		public static void Destroy(Object obj) {
			if (obj != null) Engine._toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go._keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return Engine._objects.Where(o => o.activeSelf).SelectMany(o => o._components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> _components = new List<Component>();
		internal bool _keep, _prefab, _active = true;

		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine._objects.Add(this);
		}

		public bool activeSelf { get { return _active; } }

		/// <summary>
		/// Only this object's own components are told; its children keep running, unlike Unity,
		/// where deactivating a parent deactivates its children in the hierarchy.
		/// </summary>
		public void SetActive(bool value) {
			if (_active == value) return;
			_active = value;
			foreach (Component c in _components.ToList()) {
				if (value) Engine.Wake(c);
				else if (c is Behaviour && ((Behaviour)c).enabled) Engine.Send(c, "OnDisable");
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c._gameObject = this;
			_components.Add(c);
			Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() {
			return _components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return Engine._objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		/// <summary>
		/// A message that no component answers is dropped silently, unlike Unity, whose SendMessage
		/// logs an error when no receiver exists.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in _components.ToList()) {
				Engine.Send(c, methodName, value);
			}
		}
	}

	public class Component : Object {
		internal GameObject _gameObject;
		internal bool _awake;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (_awake && _gameObject._active) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { _owner = this, _routine = routine };
			Engine._routines.Add(c);
			Engine.Step(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Engine.Send(this, methodName));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position is kept relative to the parent's position; rotation and scale do not carry to children.</summary>
	public class Transform : Component {
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform parent {
			get { return _parent; }
			set { Vector3 p = position; _parent = value; position = p; }
		}
	}

	public class Coroutine {
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal int _frame;
		internal double _until;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction {
		internal int _scene;
		public bool allowSceneActivation = true;
	}

	/// <summary>
	/// The host's side of the engine: the scene list, the frame loop, key presses and prefabs.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<Object> _toDestroy = new List<Object>();
		internal static List<Coroutine> _routines = new List<Coroutine>();
		internal static string[] _scenes = new string[0];
		internal static int _activeScene = -1;
		internal static int? _sceneToLoad;
		internal static AsyncOperation _async;
		static HashSet<Behaviour> _started = new HashSet<Behaviour>();
		static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		internal static int frameCount;

		/// <summary>Clears whatever a former run left, then loads the first of the given scenes.</summary>
		public static void Boot(params string[] scenes) {
			Unload(_objects.ToList());
			_toDestroy.Clear();
			_routines.Clear();
			_started.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			_async = null;
			_sceneToLoad = null;
			_scenes = scenes;
			Load(0);
		}

		/// <summary>A GameObject kept out of the scene, as a prefab asset is: only its clones run.</summary>
		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name);
			go._prefab = true;
			_objects.Remove(go);
			return go;
		}

		public static void Press(KeyCode key) { Input._down.Add(key); }

		public static void Frame() {
			frameCount++;
			// Each frame advances a fixed 1/60 second times timeScale, unlike Unity, which
			// measures the real frame time.
			Time.deltaTime = Time.timeScale / 60f;
			Time._time += Time.deltaTime;
			foreach (Behaviour b in Live()) {
				if (b.enabled && _started.Add(b)) {
					IEnumerator r = Send(b, "Start") as IEnumerator;
					if (r != null) ((MonoBehaviour)b).StartCoroutine(r);
				}
			}
			foreach (Behaviour b in Live()) {
				if (b.enabled && _started.Contains(b) && !_toDestroy.Contains(b) && !_toDestroy.Contains(b.gameObject)) Send(b, "Update");
			}
			foreach (Coroutine c in _routines.ToList()) {
				if (c._owner == null || !c._owner.gameObject._active) _routines.Remove(c);
				else if (c._frame < frameCount && Time._time >= c._until) Step(c);
			}
			Input._down.Clear();
			while (_toDestroy.Count > 0) {
				Object o = _toDestroy[0];
				_toDestroy.RemoveAt(0);
				if (o is GameObject) Unload(Tree((GameObject)o).ToList());
				else if (!o._destroyed) Kill((Component)o);
			}
			if (_async != null && _async.allowSceneActivation) {
				_sceneToLoad = _async._scene;
				_async = null;
			}
			if (_sceneToLoad != null) {
				int scene = _sceneToLoad.Value;
				_sceneToLoad = null;
				Unload(_objects.Where(o => !o._keep).ToList());
				Load(scene);
			}
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}

		static void Load(int scene) {
			_activeScene = scene;
			SceneManager.RaiseLoaded(SceneManager.GetActiveScene());
		}

		static IEnumerable<Behaviour> Live() {
			return _objects.Where(o => o._active).SelectMany(o => o._components).OfType<Behaviour>().ToList();
		}

		static IEnumerable<GameObject> Tree(GameObject root) {
			return new[] { root }.Concat(_objects.Where(o => o.transform.parent != null && o.transform.parent.gameObject == root).SelectMany(Tree));
		}

		static void Unload(List<GameObject> doomed) {
			foreach (GameObject o in doomed.Where(o => o._active)) {
				foreach (Behaviour b in o._components.OfType<Behaviour>().Where(b => b.enabled)) Send(b, "OnDisable");
			}
			foreach (GameObject o in doomed) {
				foreach (Component c in o._components.Where(c => c._awake)) Send(c, "OnDestroy");
				foreach (Component c in o._components) c._destroyed = true;
				o._destroyed = true;
				_objects.Remove(o);
			}
		}

		static void Kill(Component c) {
			if (c is Behaviour && ((Behaviour)c).enabled && c.gameObject._active) Send(c, "OnDisable");
			if (c._awake) Send(c, "OnDestroy");
			c._destroyed = true;
			c.gameObject._components.Remove(c);
		}

		internal static void Wake(Component c) {
			if (c._gameObject._prefab || !c._gameObject._active) return;
			if (!c._awake) {
				c._awake = true;
				Send(c, "Awake");
			}
			if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnEnable");
		}

		/// <summary>
		/// Children are not copied, and copied fields keep pointing where the original's did,
		/// unlike Unity's Instantiate, which clones the whole hierarchy and remaps references
		/// inside it.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3 position) {
			GameObject go = new GameObject(original.name + "(Clone)");
			go.tag = original.tag;
			go._active = original._active;
			go.transform.position = position;
			go.transform.localScale = original.transform.localScale;
			go.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original._components.Where(c => !(c is Transform))) {
				Component copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				copy._gameObject = go;
				copy._awake = false;
				go._components.Add(copy);
			}
			foreach (Component c in go._components.Where(c => !(c is Transform))) Wake(c);
			return go;
		}

		internal static void Step(Coroutine c) {
			c._frame = frameCount;
			try {
				if (!c._routine.MoveNext()) {
					_routines.Remove(c);
				} else {
					// Anything but WaitForSeconds, including WaitForEndOfFrame and AsyncOperation,
					// resumes on the next frame; Unity resumes WaitForEndOfFrame later in the same
					// frame and waits for an AsyncOperation to finish.
					WaitForSeconds wait = c._routine.Current as WaitForSeconds;
					c._until = wait == null ? 0 : Time._time + wait._seconds;
				}
			} catch (Exception e) {
				_routines.Remove(c);
				Debug.Log(e);
			}
		}

		/// <summary>Calls a message by name, public or private, as the engine does; a script's exception is logged.</summary>
		internal static object Send(Component c, string name, object arg = null) {
			string key = c.GetType().FullName + "." + name;
			MethodInfo m;
			if (!_methods.TryGetValue(key, out m)) {
				m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				_methods[key] = m;
			}
			if (m == null) return null;
			try {
				return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
				return null;
			}
		}
	}

	public static class Time {
		internal static double _time;
		public static float time { get { return (float)_time; } internal set { _time = value; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static HashSet<KeyCode> _down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
	}

	public static class Random {
		static System.Random _random = new System.Random();
		public static int Range(int min, int max) { return _random.Next(min, max); }
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720, where Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return Engine._objects.Where(o => o._active && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float units = orthographicSize * 2 / Screen.height;
			return new Vector3(transform.position.x + (p.x - Screen.width / 2f) * units, transform.position.y + (p.y - Screen.height / 2f) * units, p.z);
		}
	}

	public static class SystemInfo {
		public static string deviceModel { get { return Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? "PC"; } }
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application {
		public static int targetFrameRate { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		/// <summary>The folder of saves, from SAVE_DIR; by default one under the user's local data.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("SAVE_DIR") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cannon-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	/// <summary>Settings kept as "key=value" lines in a file in persistentDataPath.</summary>
	public static class PlayerPrefs {
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Read() {
			return File.Exists(File_) ? File.ReadAllLines(File_).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt(string key, int defaultValue) {
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		/// <summary>
		/// Written to the file at once, where Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines(File_, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class MissingReferenceException : Exception { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Animator : Behaviour {
		public void SetTrigger(string name) { Debug.Log("[anim] " + gameObject.name + ": " + name); }
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Only logs; isPlaying stays true until Stop, where Unity clears it when the clip ends.
		/// </summary>
		public void Play() {
			isPlaying = true;
			Debug.Log("[sound] " + gameObject.name);
		}

		public void Stop() { isPlaying = false; }
	}

	public enum RigidbodyConstraints2D { None, FreezeAll }

	public class Rigidbody2D : Component {
		/// <summary>
		/// Kinematic and fully frozen by default, unlike Unity, whose new Rigidbody2D is dynamic
		/// with no constraints.
		/// </summary>
		public bool isKinematic = true;
		public RigidbodyConstraints2D constraints = RigidbodyConstraints2D.FreezeAll;
		public Vector2 velocity;
	}

	public class Collision2D {
		public GameObject gameObject;
		public Vector2 relativeVelocity;
	}
}
