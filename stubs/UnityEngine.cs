// Stand-in for the Unity engine, the host that isn't rebuilt here: only the members that the game's
// scripts and the start (example/) call. Objects live in memory, nothing is drawn, PlayerPrefs are
// kept for the process only, and the clock moves only when Engine.Run is called. Engine is not
// Unity's: it is the host's side, which the start uses to register scenes and run the clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static Object FindObjectOfType (Type type) =>
			Engine.objects.SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);

		public static void DontDestroyOnLoad (Object target) => ((GameObject) target).kept = true;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name, GameObject parent = null)
		{
			this.name = name;
			transform = new Transform { name = name, gameObject = this, parent = parent?.transform };
			parent?.transform.children.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { name = name, gameObject = this };
			components.Add (component);
			Engine.toStart.Add (component);
			component.Call ("Awake");
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponentsInChildren<T> () =>
			components.OfType<T> ().Concat (transform.children.SelectMany (t => t.gameObject.GetComponentsInChildren<T> ())).ToArray ();

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.name == name);

		public void SendMessage (string methodName, object value = null)
		{
			bool found = false;
			foreach (Component c in components.ToList ())
				found |= c.Call (methodName, value);
			if (!found)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		// Calls a method of the script by name, public or not, as the engine and SendMessage do;
		// a text argument is turned into the parameter's type.
		internal bool Call (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters ();
			object[] args = null;
			if (parameters.Length > 0)
				args = new[] { value != null ? Convert.ChangeType (value, parameters[0].ParameterType, CultureInfo.InvariantCulture)
					: parameters[0].HasDefaultValue ? parameters[0].DefaultValue : null };
			method.Invoke (this, args);
			return true;
		}
	}

	public class MonoBehaviour : Component
	{
		public void Invoke (string methodName, float time) => Engine.Schedule (this, time, 0, p => Call (methodName));

		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform> ();
		// x and y only, local to the parent: the scenes' parents stay at 0,0.
		public float[] localPosition = { 0, 0 }, localScale = { 1, 1 };

		public Transform FindChild (string name) => children.FirstOrDefault (t => t.gameObject.name == name);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip) => Debug.Log ("Audio plays " + clip.name);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);

		public static void LogError (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		public static void LoadLevel (string name) => SceneManagement.SceneManager.LoadScene (name);

		public static void OpenURL (string url) => Debug.Log ("OpenURL " + url);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out object v) ? (int) v : defaultValue;

		public static void SetInt (string key, int value) => values[key] = value;

		public static string GetString (string key, string defaultValue = "") => values.TryGetValue (key, out object v) ? (string) v : defaultValue;

		public static void SetString (string key, string value) => values[key] = value;

		public static bool HasKey (string key) => values.ContainsKey (key);

		public static void DeleteAll () => values.Clear ();
	}

	public static class Engine
	{
		public const float Step = 0.02f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Component> toStart = new List<Component> ();
		internal static string activeScene = "";
		static double now;
		static List<(Object owner, double start, float length, Action<float> step)> timers = new List<(Object, double, float, Action<float>)> ();

		// Runs step with the progress, 0 to 1, on each tick from delay on, over length seconds;
		// dropped when its owner is destroyed.
		internal static void Schedule (Object owner, float delay, float length, Action<float> step) =>
			timers.Add ((owner, now + delay, length, step));

		public static void Run (float seconds)
		{
			for (int i = (int) Math.Round (seconds / Step); i > 0; i--) {
				now += Step;
				foreach (var timer in timers.ToList ()) {
					if (!timer.owner || now < timer.start - 1e-4)
						continue;
					float progress = timer.length > 0 ? (float) Math.Clamp ((now - timer.start) / timer.length, 0, 1) : 1;
					timer.step (progress);
					if (progress >= 1)
						timers.Remove (timer);
				}
			}
		}

		// Destroys the live scene's objects, but those kept by DontDestroyOnLoad unless all go,
		// with their pending Invokes and tweens.
		static void Clear (bool all)
		{
			foreach (GameObject g in objects.Where (g => all || !Root (g).kept).ToList ()) {
				g.destroyed = true;
				objects.Remove (g);
				foreach (Component c in g.components) {
					c.destroyed = true;
					c.Call ("OnDestroy");
				}
			}
			timers.RemoveAll (t => !t.owner);
		}

		static GameObject Root (GameObject g) => g.transform.parent == null ? g : Root (g.transform.parent.gameObject);

		internal static void Load (string scene)
		{
			Clear (false);
			activeScene = scene;
			if (scenes.TryGetValue (scene, out Action build))
				build ();
			while (toStart.Count > 0) {
				Component component = toStart[0];
				toStart.RemoveAt (0);
				if (component)
					component.Call ("Start");
			}
		}

		// Quits the game: every object goes, PlayerPrefs stay.
		public static void Quit () => Clear (true);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene () => new Scene { name = Engine.activeScene };

		public static void LoadScene (string sceneName) => Engine.Load (sceneName);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
	}
}
