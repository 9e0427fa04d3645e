// Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only the members that
// the game and the example call: objects and components, the scene and its frame loop (Host), coroutines,
// resources, GUI buttons, PlayerPrefs and the log. The console example in example/ plays the scene and the device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>
		/// Clones a GameObject with its children and components; fields that point into the original's
		/// hierarchy point into the clone's. The clone stands at the scene's root and wakes when active.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = ((GameObject)original).Copy(clones);
			clone.name = original.name + "(Clone)";

			foreach (Object copy in clones.Values)
			{
				for (Type type = copy.GetType(); copy is Component && type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = field.GetValue(copy) as Object;
						if (value != null && clones.ContainsKey(value))
						{
							field.SetValue(copy, clones[value]);
						}
					}
				}
			}
			clone.Wake();
			return clone;
		}

		/// <summary>
		/// A GameObject leaves the scene with its children, or one component leaves its GameObject;
		/// OnDisable and OnDestroy run first.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.TearDown();
				go.transform.parent = null;
				Host.roots.Remove(go.transform);
			}
			else
			{
				Component component = (Component)obj;
				component.gameObject.Remove(component);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// There is only one scene, and it is never unloaded.
		}
	}

	public class GameObject : Object
	{
		private readonly List<Component> _components = new List<Component>();
		private bool _active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.roots.Add(transform);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return _active; }
		}

		internal bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Awake runs at once when the object is active, else when it is first activated.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Wake();
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in _components)
			{
				if (component is T)
					return component as T;
			}
			return null;
		}

		public void SetActive(bool value)
		{
			_active = value;
			Wake();
		}

		/// <summary>
		/// Active objects only; "a/b/c" walks down from a root.
		/// </summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (Transform root in Host.roots)
			{
				Transform found = root.gameObject.activeSelf && root.name == names[0] ? root.Find(names, 1, true) : null;
				if (found != null)
					return found.gameObject;
			}
			return null;
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			_components.Add(component);
		}

		internal void Remove(Component component)
		{
			if (_components.Remove(component) && component is MonoBehaviour)
				((MonoBehaviour)component).Retire(activeInHierarchy);
		}

		internal GameObject Copy(Dictionary<Object, Object> clones)
		{
			GameObject copy = new GameObject(name);
			copy._active = _active;
			copy.transform.localPosition = transform.localPosition;
			clones[this] = copy;
			clones[transform] = copy.transform;
			foreach (Component component in _components)
			{
				if (component != transform)
				{
					clones[component] = component.Copy();
					copy.Attach((Component)clones[component]);
				}
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Copy(clones).transform.parent = copy.transform;
			}
			return copy;
		}

		internal void Wake()
		{
			foreach (Component component in _components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.awake && activeInHierarchy)
				{
					behaviour.awake = true;
					behaviour.Send("Awake");
				}
			}
			foreach (Transform child in transform)
			{
				if (activeInHierarchy)
					child.gameObject.Wake();
			}
		}

		internal void TearDown()
		{
			bool active = activeInHierarchy;
			foreach (Transform child in transform)
			{
				child.gameObject.TearDown();
			}
			foreach (Component component in _components)
			{
				if (component is MonoBehaviour)
					((MonoBehaviour)component).Retire(active);
			}
			_active = false;
		}

		internal void Collect(List<MonoBehaviour> behaviours)
		{
			if (!_active)
				return;
			foreach (Component component in _components)
			{
				if (component is MonoBehaviour && ((MonoBehaviour)component).awake)
					behaviours.Add((MonoBehaviour)component);
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Collect(behaviours);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Itself first, then its active children, depth first.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform)
			{
				if (found == null && child.gameObject.activeSelf)
					found = child.GetComponentInChildren<T>();
			}
			return found;
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		private class Routine
		{
			public IEnumerator body;
			public double resumeAt;
		}

		internal bool awake;
		internal bool started;
		private List<Routine> _routines = new List<Routine>();

		/// <summary>
		/// Runs to the first yield at once, then a step each frame; a WaitForSeconds holds it for that
		/// much game time.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Routine running = new Routine { body = routine };
			if (Step(running))
				_routines.Add(running);
		}

		private static bool Step(Routine routine)
		{
			if (!routine.body.MoveNext())
				return false;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = Time.now + (wait == null ? 0 : wait.seconds);
			return true;
		}

		internal void StepCoroutines()
		{
			foreach (Routine routine in _routines.ToArray())
			{
				if (Time.now >= routine.resumeAt - 1e-6 && !Step(routine))
					_routines.Remove(routine);
			}
		}

		/// <summary>
		/// Calls the message's method, private or public, when the behaviour has one, as Unity does.
		/// </summary>
		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal void Retire(bool active)
		{
			if (awake && active)
				Send("OnDisable");
			if (awake)
				Send("OnDestroy");
			awake = false;
		}

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awake = false;
			copy.started = false;
			copy._routines = new List<Routine>();
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		private readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		/// <summary>
		/// Setting it keeps localPosition; null puts the object at the scene's root.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				(_parent == null ? Host.roots : _parent._children).Remove(this);
				_parent = value;
				(_parent == null ? Host.roots : _parent._children).Add(this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}

		/// <summary>
		/// A child by its path, "a/b", inactive ones too.
		/// </summary>
		public Transform Find(string path)
		{
			return Find(path.Split('/'), 0, false);
		}

		internal Transform Find(string[] names, int index, bool activeOnly)
		{
			if (index == names.Length)
				return this;
			foreach (Transform child in _children)
			{
				Transform found = child.name == names[index] && (!activeOnly || child.gameObject.activeSelf) ? child.Find(names, index + 1, activeOnly) : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}

	/// <summary>
	/// The host's side of the engine: the scene's root objects and the frame loop.
	/// </summary>
	public static class Host
	{
		internal static readonly List<Transform> roots = new List<Transform>();

		/// <summary>
		/// Drops the whole scene, as loading another one does.
		/// </summary>
		public static void Clear()
		{
			roots.Clear();
		}

		/// <summary>
		/// One frame over the active objects: Start for each behaviour not started yet, Update, the
		/// coroutines, then OnGUI, where a pending click is used up.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				behaviour.Send("Update");
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				behaviour.StepCoroutines();
			}
			GUI.drawnButtons.Clear();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				behaviour.Send("OnGUI");
			}
			GUI.click = null;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (Transform root in roots.ToArray())
			{
				root.gameObject.Collect(behaviours);
			}
			return behaviours;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		internal static double now;

		public static float deltaTime { get; internal set; }
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color yellow = new Color(1, 0.92f, 0.016f, 1);
		public static readonly Color green = new Color(0, 1, 0, 1);

		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// The speaker: each sound is a line on standard output.
	/// </summary>
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	/// <summary>
	/// A TextAsset from Resources/NAME.txt in the program's folder, or an asset that the scene's builder
	/// registered under that name.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		public static void Register(string name, Object asset)
		{
			_assets[name] = asset;
		}

		public static Object Load(string name)
		{
			if (_assets.ContainsKey(name))
				return _assets[name];
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
		}

		public static T Load<T>(string name) where T : Object
		{
			return Load(name) as T;
		}
	}

	/// <summary>
	/// A portrait phone.
	/// </summary>
	public static class Screen
	{
		public const int width = 1080;
		public const int height = 1920;
	}

	/// <summary>
	/// GUI.Button is true when the pending click lies in its rect; the buttons drawn in the last frame
	/// stay readable.
	/// </summary>
	public static class GUI
	{
		public static Vector3? click;
		public static readonly List<KeyValuePair<Rect, string>> drawnButtons = new List<KeyValuePair<Rect, string>>();

		public static bool Button(Rect position, string text)
		{
			drawnButtons.Add(new KeyValuePair<Rect, string>(position, text));
			return click.HasValue && position.Contains(click.Value);
		}
	}

	/// <summary>
	/// Kept as KEY=VALUE lines in a small file, so that values last from run to run; a test can point
	/// path at a file of its own.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		public static int GetInt(string key, int defaultValue)
		{
			Dictionary<string, int> prefs = Read();
			return prefs.ContainsKey(key) ? prefs[key] : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pref in prefs)
			{
				lines.Add(pref.Key + "=" + pref.Value);
			}
			File.WriteAllLines(path, lines);
		}

		private static Dictionary<string, int> Read()
		{
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
			{
				string[] pair = line.Split('=');
				prefs[pair[0]] = int.Parse(pair[1]);
			}
			return prefs;
		}
	}

	/// <summary>
	/// The engine's log, on standard error.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
