// A plain stand-in for the Unity 4 engine: time, input, screen, application, saved prefs, logging, the GUI labels,
// and Host, the frame loop that the example drives. There is no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TextAnchor { UpperRight, MiddleCenter, LowerRight }

	public enum TextClipping { Overflow }

	public static class Time
	{
		/// <summary>Every frame is 1/60 s.</summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 500; } }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool button, buttonBefore;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int index) { return index == 0 && button; }
		public static bool GetMouseButtonUp(int index) { return index == 0 && !button && buttonBefore; }
		internal static bool GetMouseButtonDown() { return button && !buttonBefore; }

		/// <summary>Set by the host: the pointer, in screen pixels, and whether the button is down.</summary>
		public static void SetPointer(Vector3 screenPosition, bool down)
		{
			mousePosition = screenPosition;
			button = down;
		}

		/// <summary>Set by the host.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down) keys.Add(key); else keys.Remove(key);
		}

		/// <summary>Set by the host: the device's tilt.</summary>
		public static void SetAcceleration(Vector3 value)
		{
			acceleration = value;
		}

		internal static void EndFrame()
		{
			buttonBefore = button;
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get { return Host.loadedLevel; } }

		/// <summary>Host.quit tells the host to stop.</summary>
		public static void Quit() { Host.quit = true; }

		/// <summary>The level is built again at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, a "key=value" line each, so they outlast the program.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int split = line.IndexOf('=');
					prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
				}
			}
			return prefs;
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }

		public static int GetInt(string key)
		{
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(pref => pref.Key + "=" + pref.Value));
		}
	}

	public static class Resources
	{
		/// <summary>No resource is shipped, so this is null, as Unity's answer for a missing one.</summary>
		public static Object Load(string path) { return null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public TextClipping clipping;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; }
		public static Color color { get; set; }

		/// <summary>The text joins Host.labels, what the screen shows this frame.</summary>
		public static void Label(Rect position, string text, GUIStyle style) { Host.labels.Add(text); }
	}

	/// <summary>
	/// The engine's frame loop, in the order of ../shared/SCENE.md: Start, triggers, OnMouseDown, Update, clip events,
	/// OnGUI, then Destroy and LoadLevel. Messages are found by name whatever their access, also in base classes.
	/// </summary>
	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<Action> levels = new List<Action>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int pendingLevel = -1;
		internal static int loadedLevel = -1;

		/// <summary>The labels OnGUI drew in the last frame.</summary>
		public static readonly List<string> labels = new List<string>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		/// <summary>Registers a level: a builder that makes its objects with new GameObject.</summary>
		public static void AddLevel(Action build) { levels.Add(build); }

		/// <summary>Clears the scene and builds the level at once, from the input as it stands.</summary>
		public static void Load(int index)
		{
			roots.Clear();
			doomed.Clear();
			touching.Clear();
			pendingLevel = -1;
			loadedLevel = index;
			Input.EndFrame();
			levels[index]();
		}

		/// <summary>Takes an object out of the scene: it is then a template that only Instantiate uses.</summary>
		public static GameObject Prefab(GameObject gameObject)
		{
			roots.Remove(gameObject);
			return gameObject;
		}

		/// <summary>Every object in the scene, parents before their children.</summary>
		public static List<GameObject> All()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToList())
			{
				AddTree(root.transform, all);
			}
			return all;
		}

		static void AddTree(Transform at, List<GameObject> all)
		{
			all.Add(at.gameObject);
			foreach (Transform child in at.children)
			{
				AddTree(child, all);
			}
		}

		static List<T> Components<T>() where T : Component
		{
			return All().SelectMany(gameObject => gameObject.components.OfType<T>()).ToList();
		}

		public static void Step()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Components<MonoBehaviour>().Where(behaviour => !behaviour.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour behaviour in fresh)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<CircleCollider2D> colliders = Components<CircleCollider2D>().Where(collider => collider.enabled).ToList();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					CircleCollider2D a = colliders[i], b = colliders[j];
					Vector2 apart = (Vector2)a.transform.position - (Vector2)b.transform.position;
					if (apart.sqrMagnitude >= (a.radius + b.radius) * (a.radius + b.radius))
					{
						continue;
					}
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
					{
						Send(a.gameObject, "OnTriggerEnter2D", b);
						Send(b.gameObject, "OnTriggerEnter2D", a);
					}
					Send(a.gameObject, "OnTriggerStay2D", b);
					Send(b.gameObject, "OnTriggerStay2D", a);
				}
			}
			touching = now;

			if (Input.GetMouseButtonDown() && Camera.main != null)
			{
				Vector2 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				CircleCollider2D hit = colliders
					.Where(collider => (pointer - (Vector2)collider.transform.position).sqrMagnitude <= collider.radius * collider.radius)
					.OrderBy(collider => collider.transform.position.z).FirstOrDefault();
				if (hit != null)
				{
					Send(hit.gameObject, "OnMouseDown");
				}
			}

			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(behaviour => behaviour.started))
			{
				Call(behaviour, "Update");
			}

			foreach (Animator animator in Components<Animator>())
			{
				animator.Advance(Time.deltaTime);
			}

			labels.Clear();
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(behaviour => behaviour.started))
			{
				Call(behaviour, "OnGUI");
			}

			foreach (GameObject gameObject in doomed)
			{
				gameObject.transform.Detach();
			}
			doomed.Clear();
			if (pendingLevel >= 0)
			{
				Load(pendingLevel);
			}
			Input.EndFrame();
		}

		/// <summary>Sends a message to every enabled script on the object.</summary>
		internal static void Send(GameObject gameObject, string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				Call(behaviour, message, args);
			}
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		static void Call(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = Find(behaviour.GetType(), message, args.Length);
			if (method == null || !behaviour.enabled)
			{
				return;
			}
			try
			{
				method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + behaviour.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		static MethodInfo Find(Type type, string message, int count)
		{
			MethodInfo method;
			if (!methods.TryGetValue((type, message, count), out method))
			{
				for (Type at = type; method == null && at != typeof(MonoBehaviour); at = at.BaseType)
				{
					method = at.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(candidate => candidate.Name == message && candidate.GetParameters().Length == count);
				}
				methods[(type, message, count)] = method;
			}
			return method;
		}
	}
}
