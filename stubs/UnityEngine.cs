// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not a
// rebuilt Unity, only the members that src/ calls, plus Engine, which lets a host build the scenes
// and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		// An object of an unloaded scene compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.Objects.Where(g => g.activeSelf).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var array = Array.CreateInstance(type, found.Length);
			found.CopyTo(array, 0);
			return (Object[])array;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Unlike Unity, a new GameObject gets no Transform here, and AddComponent never calls
		/// Awake at once, as Unity does for an active object.
		/// </summary>
		public GameObject(string name) { this.name = name; Engine.Objects.Add(this); }
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// A method of the script without parameters, private ones included, as Unity finds them by name.
		MethodInfo Method(string name)
		{
			return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
		}
		internal void Call(string method) { Method(method)?.Invoke(this, null); }
		public void StartCoroutine(IEnumerator routine) { Engine.Start(routine, null); }
		public void StartCoroutine(string method)
		{
			var found = Method(method);
			if (found == null)
			{
				Debug.LogError("Coroutine '" + method + "' couldn't be started: no such method on " + GetType().Name);
				return;
			}
			Engine.Start((IEnumerator)found.Invoke(this, null), method);
		}
		public void StopCoroutine(string method) { Engine.routines.RemoveAll(r => r.name == method); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		// Scaled seconds since the host started; WaitForSeconds counts them.
		internal static double time;
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out var v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		/// <summary>
		/// Does nothing: prefs live in memory only for this process, whereas Unity keeps them
		/// between runs.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel(int index) { Engine.pending = Engine.Scenes[index].name; }
		/// <summary>
		/// Only logs the address, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only sets Engine.quit for the host loop to see; a Unity player closes.
		/// </summary>
		public static void Quit() { Engine.quit = true; Debug.Log("Quit"); }
	}

	public class AudioSource : Component
	{
		public bool mute;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// Only sets the flag, with no clip and no sound, and isPlaying stays true until Stop; in
		/// Unity it becomes false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Component
	{
		public bool enabled = true;
	}

	public class Animation : Component
	{
		public string played;
		public void Play() { played = "default"; }
		public void Play(string animation) { played = animation; }
	}

	public class Animator : Component
	{
		public string trigger;
		public void SetTrigger(string name) { trigger = name; }
	}

	/// <summary>
	/// What a host needs: the scene list, loading a scene and running one frame.
	/// </summary>
	public static class Engine
	{
		internal class Routine { public IEnumerator body; public string name; public double wake; }

		public static readonly List<(string name, Action build)> Scenes = new List<(string name, Action build)>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string pending;

		static IEnumerable<MonoBehaviour> Behaviours(bool activeOnly)
		{
			return Objects.Where(g => g.activeSelf || !activeOnly).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		internal static void Start(IEnumerator body, string name)
		{
			var routine = new Routine { body = body, name = name };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
				routines.Remove(routine);
			else
				routine.wake = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		public static void Load(string scene)
		{
			foreach (var g in Objects)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			Objects.Clear();
			routines.Clear();
			pending = null;
			Application.loadedLevel = Scenes.FindIndex(s => s.name == scene);
			Console.WriteLine("Scene " + scene);
			Scenes[Application.loadedLevel].build();
			// Unlike Unity, Awake goes to scripts on inactive objects too. Unity waits until an
			// object is first active. Only Awake, Start and Update are ever sent here, never
			// OnEnable, LateUpdate or the other messages.
			foreach (var b in Behaviours(false))
				b.Call("Awake");
			StartBehaviours();
		}

		static void StartBehaviours()
		{
			foreach (var b in Behaviours(true).Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
		}

		/// <summary>
		/// Updates every active script, steps the coroutines, then carries out a scene load asked for.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			StartBehaviours();
			foreach (var b in Behaviours(true))
				b.Call("Update");
			foreach (var routine in routines.ToList())
				if (routines.Contains(routine) && Time.time >= routine.wake)
					Step(routine);
			if (pending != null)
				Load(pending);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadSceneAsync(string sceneName) { Engine.pending = sceneName; }
	}
}
