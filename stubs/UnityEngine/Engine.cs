// Stand-in for the game engine (UnityEngine): the frame loop, scene loading, time, input, physics
// queries and the other static services the game's scripts call. Engine is the host side that the
// start program drives; the rest keeps the engine's names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit { get; internal set; }
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static string levelToLoad;
		internal static int frame;
		internal static float levelLoadTime;
		private static HashSet<(BoxCollider, BoxCollider)> overlapping = new HashSet<(BoxCollider, BoxCollider)>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal class Invocation
		{
			public MonoBehaviour behaviour;
			public string method;
			public float due, rate;
		}

		public static void Reset()
		{
			objects.Clear();
			scenes.Clear();
			destroyed.Clear();
			invokes.Clear();
			overlapping.Clear();
			levelToLoad = null;
			frame = 0;
			levelLoadTime = 0;
			quit = false;
			PlayerPrefs.DeleteAll();
			Random.random = new System.Random(1);
		}

		// A template is kept out of the scene: it is not updated, met, found or hit.
		public static GameObject Template(GameObject original)
		{
			foreach (GameObject go in original.Tree()) objects.Remove(go);
			return original;
		}

		// A touch at a screen point lands in one frame and lifts in the next.
		public static void Touch(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseDown = true;
			Frame();
			Input.mouseDown = false;
			Event.current.type = EventType.MouseUp;
			Frame();
			Event.current.type = EventType.Repaint;
		}

		public static void Key(KeyCode key)
		{
			Input.keyDown = key;
			Frame();
			Input.keyDown = null;
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0 && !quit; i--) Frame();
		}

		public static void Frame()
		{
			List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
			{
				if (!behaviour.gameObject.activeInHierarchy) continue;
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in live) if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
			foreach (Invocation invocation in invokes.Where(i => i.due <= Time.time).ToList())
			{
				if (!invokes.Contains(invocation) || !invocation.behaviour.gameObject.activeInHierarchy) continue;
				if (invocation.rate > 0) invocation.due += invocation.rate;
				else invokes.Remove(invocation);
				Call(invocation.behaviour, invocation.method);
			}
			Triggers();
			foreach (MonoBehaviour behaviour in live) if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnGUI");
			foreach (GameObject go in destroyed.OfType<GameObject>()) Remove(go.Tree().ToList());
			destroyed.Clear();
			frame++;
			if (levelToLoad != null) LoadPendingLevel();
		}

		internal static IEnumerable<BoxCollider> Colliders() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>());

		internal static void Call(MonoBehaviour behaviour, string name, params object[] args)
		{
			(Type, string, int) key = (behaviour.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = behaviour.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Boxes that begin to overlap, one of them a trigger, tell both objects.
		private static void Triggers()
		{
			List<BoxCollider> boxes = Colliders().ToList();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
			foreach ((BoxCollider a, BoxCollider b) in now.Where(pair => !overlapping.Contains(pair)))
			{
				a.gameObject.CallBehaviours("OnTriggerEnter", b);
				b.gameObject.CallBehaviours("OnTriggerEnter", a);
			}
			overlapping = now;
		}

		private static void LoadPendingLevel()
		{
			string name = levelToLoad;
			levelToLoad = null;
			if (!scenes.TryGetValue(name, out Action build))
			{
				Console.WriteLine("error: no scene named " + name);
				return;
			}
			Remove(objects.Where(g => !Root(g).kept).ToList());
			levelLoadTime = Time.time;
			build();
		}

		private static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);

		private static void Remove(List<GameObject> gone)
		{
			foreach (GameObject go in gone)
			{
				objects.Remove(go);
				go.transform.parent?.children.Remove(go.transform);
			}
			invokes.RemoveAll(i => gone.Contains(i.behaviour.gameObject));
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame here lasts exactly 0.02 s. In Unity, deltaTime is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime => Engine.step;
		public static float time => Engine.frame * Engine.step;
		public static float timeSinceLevelLoad => time - Engine.levelLoadTime;
	}

	/// <summary>
	/// This stub has only two keys; Unity's KeyCode has many.
	/// </summary>
	public enum KeyCode { Escape, Space }

	public static class Input
	{
		internal static bool mouseDown;
		internal static KeyCode? keyDown;
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 ever reads as pressed here, and only in the frame Engine.Touch sets. Unity
		/// also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKeyDown(KeyCode key) => keyDown == key;
	}

	public enum EventType { Repaint, MouseUp }

	public class Event
	{
		public EventType type;
		public static Event current { get; } = new Event();
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			Engine.quit = true;
		}
	}

	public static class Physics
	{
		// The nearest active box that the ray, running along +z, meets.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// The ray's direction and length are ignored, and only BoxColliders are tested. Unity
			// casts along the ray's direction against every collider type.
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Engine.Colliders())
			{
				Vector3 min = box.transform.position + box.center - box.size * 0.5f, max = min + box.size;
				if (ray.origin.x < min.x || ray.origin.x > max.x || ray.origin.y < min.y || ray.origin.y > max.y || max.z < ray.origin.z) continue;
				float distance = Math.Max(min.z - ray.origin.z, 0);
				if (distance >= nearest) continue;
				nearest = distance;
				hitInfo.collider = box;
			}
			return hitInfo.collider != null;
		}
	}

	public static class Random
	{
		/// <summary>
		/// The seed is fixed at 1 and Engine.Reset sets it again, so every run repeats the same
		/// values, unlike Unity's seed.
		/// </summary>
		internal static System.Random random = new System.Random(1);

		public static int Range(int min, int max) => random.Next(min, max);
		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back here. Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object value) && value is string text ? text : defaultValue;

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteKey(string key)
		{
			prefs.Remove(key);
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		// As in a built game, a break does nothing.
		public static void Break()
		{
		}
	}

	/// <summary>
	/// Load finds only PNG files and returns each as a Texture named after the file. Unity loads
	/// any asset type from its Resources folders.
	/// </summary>
	public static class Resources
	{
		// Art stands as PNG files under Resources/ beside the program.
		public static Object Load(string path) => File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture(Path.GetFileName(path)) : null;
	}
}
