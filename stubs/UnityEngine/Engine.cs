// A plain stand-in for the Unity engine, written for this project: the frame loop (Start, Update,
// coroutines), time, input, saved prefs, resources and scene loading. Engine.RunFrame, Input.SetState,
// Resources.Add and SceneManager.AddScene are for the host program that drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool loading;

		/// <summary>Runs one frame: Start where due, Update, then the coroutines whose wait is over.</summary>
		public static void RunFrame(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> scripts = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(s => s.live && !s.started).ToList())
			{
				script.started = true;
				Send(script, "Start");
			}
			foreach (MonoBehaviour script in scripts)
				if (script.live && script.started)
					Send(script, "Update");
			// A resumed coroutine goes to the back, so the ones due together resume in the order they yielded.
			foreach (Routine routine in routines.ToList())
			{
				if (routine.owner.gameObject.activeInHierarchy && (Time.frameCount == routine.frame || Time.time < routine.until))
					continue;
				routines.Remove(routine);
				if (routine.owner.gameObject.activeInHierarchy && Step(routine))
					routines.Add(routine);
			}
			Input.EndFrame();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Step(routine))
				routines.Add(routine);
			return new Coroutine();
		}

		static bool Step(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Debug.Log(e);
				return false;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = Time.frameCount;
			routine.until = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		/// <summary>Applies a change to an object's activity or place, then sends the messages it calls for.</summary>
		internal static void Change(GameObject go, Action change)
		{
			List<GameObject> tree = go.Tree().ToList();
			change();
			foreach (GameObject g in tree)
				foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList())
					Refresh(script);
		}

		/// <summary>Sends Awake the first time the script's object is active, and OnEnable or OnDisable when its state flips.</summary>
		internal static void Refresh(MonoBehaviour script)
		{
			if (ReferenceEquals(script, null) || loading)
				return;
			if (!script.awoken && script.gameObject.activeInHierarchy)
			{
				script.awoken = true;
				Send(script, "Awake");
			}
			bool live = script.awoken && script.enabled && script.gameObject.activeInHierarchy;
			if (live == script.live)
				return;
			script.live = live;
			Send(script, live ? "OnEnable" : "OnDisable");
		}

		static void Send(MonoBehaviour script, string message)
		{
			MethodInfo method = Method(script.GetType(), message);
			try
			{
				if (method != null)
					method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
		}

		/// <summary>The script's parameterless method of that name, looked up once per type.</summary>
		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = found;
		}
	}

	public sealed class Coroutine
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public static class Input
	{
		static bool held, wasHeld;
		static KeyCode pressed;

		public static Vector3 mousePosition { get; private set; }

		/// <summary>For the host: the pointer and button state for the next frame, and a key pressed in it.</summary>
		public static void SetState(Vector3 pointer, bool button, KeyCode key = KeyCode.None)
		{
			mousePosition = pointer;
			held = button;
			pressed = key;
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == pressed; }

		internal static void EndFrame()
		{
			wasHeld = held;
			pressed = KeyCode.None;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		public static int Range(int minInclusive, int maxExclusive)
		{
			return minInclusive < maxExclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

		/// <summary>For the host: registers assets under a path. GameObjects leave the scene and become prefabs.</summary>
		public static void Add(string path, params Object[] items)
		{
			foreach (GameObject prefab in items.OfType<GameObject>())
				Engine.Change(prefab, () => prefab.asset = true);
			assets[path] = items;
		}

		public static Object Load(string path)
		{
			return LoadAll(path).FirstOrDefault();
		}

		public static Object[] LoadAll(string path)
		{
			Object[] items;
			return assets.TryGetValue(path, out items) ? items : new Object[0];
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string sceneName;
		public string name { get { return sceneName; } }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Scene active;

		/// <summary>For the host: the code that builds a scene's objects and wires their fields.</summary>
		public static void AddScene(string sceneName, Action build)
		{
			builders[sceneName] = build;
		}

		public static Scene GetActiveScene()
		{
			return active;
		}

		/// <summary>Replaces the scene's objects; Awake and OnEnable run once every field is wired.</summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject old in GameObject.all.Where(g => g.transform.parent == null && !g.asset).ToList())
				Object.Destroy(old);
			active.sceneName = sceneName;
			int first = GameObject.all.Count;
			Engine.loading = true;
			try
			{
				builders[sceneName]();
			}
			finally
			{
				Engine.loading = false;
			}
			foreach (GameObject g in GameObject.all.Skip(first).ToList())
				foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList())
					Engine.Refresh(script);
		}
	}
}
