// Stand-in for the Unity engine, the host: only the members the scripts call, behaving as Unity does
// where a script's result rests on it. Engine (stand-in only) holds the scene, runs frames, builds scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<Action> later = new List<Action>();
		static List<(MonoBehaviour b, IEnumerator e)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static List<(Object o, float at)> destroys = new List<(Object, float)>();

		// Runs the frames of that many seconds at 1/60 s a frame.
		public static void Run(float seconds)
		{
			for (int i = 0; i < seconds * 60; i++)
			{
				Time.deltaTime = Time.timeScale / 60;
				Time.time += Time.deltaTime;
				var now = later;
				later = new List<Action>();
				now.ForEach(a => a());
				foreach (var b in Live()) if (!b.started) { b.started = true; b.Msg("Start"); }
				foreach (var b in Live()) b.Msg("Update");
				foreach (var r in routines.ToList())
				{
					// Coroutines here keep running while their object is inactive and stop only
					// once it is dead, unlike Unity, which stops a GameObject's coroutines when it
					// is deactivated.
					if (!r.b.Dead && r.e.Current is WaitForSeconds w && w.until > Time.time) continue;
					routines.Remove(r);
					if (!r.b.Dead) Step(r.b, r.e);
				}
				foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); d.o.destroyed = true; }
				objects.RemoveAll(o => o.Dead);
				// OnGUI runs once a frame here; Unity may call it several times a frame, once per
				// GUI event.
				foreach (var b in Live()) b.Msg("OnGUI");
			}
		}

		static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		internal static void Step(MonoBehaviour b, IEnumerator e) { if (e.MoveNext()) routines.Add((b, e)); }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;
		internal virtual bool Dead => destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var o = (GameObject)original;
			var c = new GameObject(o.name + "(Clone)") { tag = o.tag, active = o.active };
			c.transform.position = position;
			c.transform.rotation = rotation;
			// Only the components are copied, shallowly, and the children are not cloned, unlike
			// Unity's Instantiate, which copies the whole hierarchy.
			foreach (var k in o.components.Skip(1)) c.Add(k.Copy());
			return c;
		}

		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		internal override bool Dead => destroyed || transform.parent != null && transform.parent.gameObject.Dead;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Activate(value);
		}

		void Activate(bool on)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Wake(on);
			foreach (var c in transform.children.ToList()) if (c.gameObject.active) c.gameObject.Activate(on);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)Add((Component)Activator.CreateInstance(typeof(T), true));

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour b) b.Wake(true);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message no behaviour answers does nothing here, whereas Unity's default
			// SendMessage logs an error when there is no receiver.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Msg(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool Dead => gameObject.Dead;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy()
		{
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b) b.awake = b.started = false;
			return c;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform p;
		public Vector3 position, eulerAngles;
		public Quaternion rotation { get => new Quaternion { euler = eulerAngles }; set => eulerAngles = value.euler; }
		public Transform parent { get => p; set { p?.children.Remove(this); p = value; value?.children.Add(this); } }
		public Transform GetChild(int index) => children[index];
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public static void print(object message) => Debug.Log(message);

		public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)Msg(methodName));

		// Messages are found by name on the class or its bases, public or not.
		internal object Msg(string name, object value = null)
		{
			for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (value == null ? 0 : 1));
				if (m != null)
					return m.Invoke(this, value == null ? null : new[] { value is IConvertible ? Convert.ChangeType(value, m.GetParameters()[0].ParameterType) : value });
			}
			return null;
		}

		internal void Wake(bool on)
		{
			if (on && !awake) { awake = true; Msg("Awake"); }
			if (enabled) Msg(on ? "OnEnable" : "OnDisable");
		}
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class Canvas : Behaviour { }
	public class AudioClip : Object { }

	public class Collision
	{
		public Transform transform;
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.GetValueOrDefault(name);
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying;
		public void Play() => isPlaying = clip != null;
	}

	public struct Vector3
	{
		public float x, y, z;
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		internal Vector3 euler;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public class WaitForSeconds
	{
		internal float until;
		public WaitForSeconds(float seconds) => until = Time.time + seconds;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for this process only, unlike Unity, which saves prefs between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Application
	{
		// No browser here: the URL is named on standard output.
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: \"" + url + "\"");
	}

	public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			// The old objects are dropped without OnDisable or OnDestroy, and the new scene is
			// built within this call, unlike Unity, which completes the load on the next frame.
			Engine.objects.ForEach(o => o.destroyed = true);
			Engine.objects.Clear();
			Debug.Log("Loaded scene " + sceneName);
			if (Engine.scenes.TryGetValue(sceneName, out var build)) build();
		}
	}
}
