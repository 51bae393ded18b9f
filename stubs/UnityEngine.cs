// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not the
// engine itself: only the members that the scripts in src/ call, and a plain frame loop (Engine) that
// runs them as ../shared/JOBS.md says. Nothing is drawn or heard: sounds, store links, scene loads and
// quitting are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		public string name;

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Engine.Instantiate((GameObject)original, position, rotation);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			if (inScene) Engine.objects.Add(this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string tag) => this.tag == tag;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		internal T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// A tag that matches no object gives null here, whereas Unity throws when the tag is not
		/// defined in its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Console.WriteLine(message);
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, at = Engine.clock + time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);
	}

	// A child keeps its place relative to its parent's position and turn; its own turn is not composed.
	public class Transform : Component
	{
		Vector3 angles, local;
		internal Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => local; set => local = value; }
		public Vector3 position
		{
			get => parent == null ? local : parent.position + parent.Turn(local, false);
			set => local = parent == null ? value : parent.Turn(value - parent.position, true);
		}
		public Quaternion rotation { get => new Quaternion { euler = angles }; set => eulerAngles = value.euler; }
		/// <summary>
		/// This reads and sets the world angles, the same as eulerAngles; in Unity,
		/// localEulerAngles are relative to the parent.
		/// </summary>
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public Vector3 eulerAngles
		{
			get => angles;
			set => angles = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z));
		}

		static float Degrees(float a) => (a % 360 + 360) % 360;

		public Transform GetChild(int index) => children[index];

		internal void SetParent(Transform p)
		{
			var world = position;
			parent = p;
			p.children.Add(this);
			position = world;
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) => position = position + Turn(translation, false);

		// Turns v by this transform's angles, z first, then x, then y; or back again.
		Vector3 Turn(Vector3 v, bool back)
		{
			float r = back ? -MathF.PI / 180 : MathF.PI / 180, x = v.x, y = v.y, z = v.z, t;
			for (int step = 0; step < 3; step++)
			{
				int axis = back ? 2 - step : step;
				float a = (axis == 0 ? angles.z : axis == 1 ? angles.x : angles.y) * r, c = MathF.Cos(a), s = MathF.Sin(a);
				if (axis == 0) { t = x * c - y * s; y = x * s + y * c; x = t; }
				else if (axis == 1) { t = y * c - z * s; z = y * s + z * c; y = t; }
				else { t = x * c + z * s; z = z * c - x * s; x = t; }
			}
			return new Vector3(x, y, z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			float distance = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return distance <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / distance);
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	// Held as Euler angles: the scripts only copy rotations from one object to another.
	public struct Quaternion
	{
		internal Vector3 euler;
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		/// <summary>
		/// Only alpha is held here; Unity's Color also has r, g and b, and a Unity Image defaults
		/// to opaque white.
		/// </summary>
		public float a;
	}

	public static class Time
	{
		public static float time => (float)Engine.clock;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>
	/// Only five keys exist, far fewer than Unity's KeyCode, and the example's key command accepts
	/// only these names.
	/// </summary>
	public enum KeyCode { None, Escape, LeftControl, G, Q }

	public static class Input
	{
		static KeyCode key;
		static int heldFrames, frame;

		public static bool GetKeyDown(KeyCode k) => k == key && frame == 1;
		public static bool GetKey(KeyCode k) => k == key && frame >= 1 && frame <= heldFrames;

		internal static void Press(KeyCode k, int frames)
		{
			key = k;
			heldFrames = frames;
			frame = 0;
		}

		internal static void NextFrame() => frame++;
	}

	// Saved in a tab-separated file (type, key, value), written on every change.
	public static class PlayerPrefs
	{
		static string file;
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static void DeleteKey(string key) => Set(key, null);

		static void Set(string key, object value)
		{
			if (value == null) prefs.Remove(key); else prefs[key] = value;
			// The whole file is rewritten on every Set and DeleteKey, whereas Unity writes prefs
			// on Save or when the application quits.
			File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value));
		}

		internal static void Load(string path)
		{
			file = path;
			prefs.Clear();
			if (!File.Exists(path)) return;
			foreach (var f in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(f => f.Length == 3))
				prefs[f[1]] = f[0] == "int" ? int.Parse(f[2]) : f[2];
		}

		internal static string Dump() => string.Join(" ", prefs.Select(p => p.Key + "=" + p.Value));
	}

	public static class Application
	{
		public static int loadedLevel => Engine.scene;
		public static string loadedLevelName => Engine.SceneNames[Engine.scene];
		public static void LoadLevel(int index) => Engine.Load(index);
		public static void OpenURL(string url) => Console.WriteLine("open " + url);

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"sound {clip?.name} {volumeScale}");
	}

	public enum ForceMode { Impulse }

	// A body of mass 1 that falls with gravity and rests at height 0.
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		Vector3 velocity;

		/// <summary>
		/// The mode is ignored and the force is added to the velocity as it is. This matches
		/// Unity's Impulse only because the mass is 1.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;

		internal void Step(float dt)
		{
			if (useGravity) velocity.y -= 9.81f * dt;
			var p = transform.position + velocity * dt;
			if (p.y < 0) { p.y = 0; velocity.y = 0; }
			transform.position = p;
		}
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	// Finds Resources/NAME.prefab beside the program; a prefab there holds no scripts.
	public static class Resources
	{
		public static Object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")) ? new GameObject(path, false) : null;
	}

	// The frame loop: one frame is 1/50 s of real time, scaled by Time.timeScale. Scripts see the time
	// at the start of the frame; invokes and delayed destroys are due by its end.
	public static class Engine
	{
		public const float FrameTime = 1 / 50f;
		public static string[] SceneNames;
		public static Action<int> BuildScene;
		public static bool quit;
		internal static bool fresh; // a scene loaded whose first frame, with its Start calls, has not run
		internal static int scene;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static int? next;
		internal static double clock;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public double at, repeat;
		}

		// Starts the engine on the prefs saved in prefsFile and loads the first scene.
		public static void Boot(string prefsFile, int firstScene)
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			PlayerPrefs.Load(prefsFile);
			clock = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Input.Press(KeyCode.None, 0);
			quit = false;
			LoadNow(firstScene);
		}

		internal static void Load(int index) => next = index;

		static void LoadNow(int index)
		{
			objects.Clear();
			invokes.Clear();
			doomed.Clear();
			scene = index;
			fresh = true;
			Console.WriteLine($"scene {index} {SceneNames[index]}");
			BuildScene(index);
			// Awake reaches every object, including those that Scenes hid, whereas Unity does not
			// awake a script until its object is first active.
			foreach (var o in objects.ToList()) Awake(o);
		}

		static void Awake(GameObject o)
		{
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Message(b, "Awake");
		}

		static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject);

		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			fresh = false;
			Input.NextFrame();
			var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(Live).ToList();
			foreach (var b in behaviours.Where(b => !b.started && Live(b)))
			{
				b.started = true;
				Message(b, "Start");
			}
			foreach (var b in behaviours.Where(b => b.started && Live(b))) Message(b, "Update");
			foreach (var body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
				body.Step(Time.deltaTime);
			clock += Time.deltaTime;
			foreach (var c in invokes.Where(c => Due(c.at)).ToList())
			{
				if (!invokes.Contains(c)) continue;
				if (c.repeat > 0) c.at += c.repeat; else invokes.Remove(c);
				if (c.target.gameObject.activeInHierarchy && objects.Contains(c.target.gameObject)) Message(c.target, c.method);
			}
			EndFrame();
		}

		// Destroys what is due and loads the scene asked for.
		public static void EndFrame()
		{
			foreach (var d in doomed.Where(d => Due(d.at)).ToList())
			{
				doomed.Remove(d);
				if (d.obj is GameObject g) Remove(g); else if (d.obj is Component c) c.gameObject.components.Remove(c);
			}
			if (next is int n)
			{
				next = null;
				LoadNow(n);
			}
		}

		static bool Due(double at) => at <= clock + 1e-4;

		static void Remove(GameObject g)
		{
			objects.Remove(g);
			foreach (var child in objects.Where(o => o.transform.parent == g.transform).ToList()) Remove(child);
		}

		internal static void Destroy(Object obj, float t) => doomed.Add((obj, clock + t));

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Only this object's components are copied, memberwise, and its children are not; the
			// clone is active even when the original is not. Unity copies the whole hierarchy and
			// keeps the original's active state.
			var o = new GameObject(original.name + "(Clone)") { tag = original.tag };
			o.transform.position = position;
			o.transform.rotation = rotation;
			foreach (var c in original.components.Where(c => !(c is Transform)))
			{
				var copy = c.Copy();
				copy.gameObject = o;
				o.components.Add(copy);
			}
			Awake(o);
			return o;
		}

		// Calls a message method by name, private ones too; as in the engine, a script's error is
		// printed and play goes on. False when b has no such method.
		internal static bool Message(MonoBehaviour b, string method, object argument = null)
		{
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine($"error in {b.GetType().Name}.{method}: {e.InnerException?.Message}");
			}
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = new Color { a = 1 };
		/// <summary>
		/// This is a plain Transform here; Unity's rectTransform is a RectTransform.
		/// </summary>
		public Transform rectTransform => transform;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
		/// <summary>
		/// This returns nothing and behaves the same as LoadScene here; Unity's version returns an
		/// AsyncOperation and loads in the background.
		/// </summary>
		public static void LoadSceneAsync(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
	}
}
