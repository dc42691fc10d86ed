// Stand-in for the Unity engine's player loop, scene loading, time, input and trigger contacts,
// with the host side that the example and the tests drive (Engine.*). Not Unity: messages are
// found by name through reflection and frames run in real time at about 60 a second.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(float due, Object owner, Action action, string method)> timers = new List<(float, Object, Action, string)>();
		static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static string pendingScene;
		static bool building;
		static GameObject touched;

		/// <summary>Everything the game printed, for the tests to read.</summary>
		public static readonly List<string> Output = new List<string>();
		public static bool QuitRequested;

		public static void Print(string line)
		{
			Output.Add(line);
			Console.WriteLine(line);
		}

		// ---- scenes ----
		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Asks for a scene; it loads at the end of the frame.</summary>
		public static void LoadScene(string name) { pendingScene = name; }

		static void ApplySceneLoad()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(o);
			timers.RemoveAll(t => t.owner?.destroyed == true);
			contacts.Clear();
			building = true;
			builders[name]();
			building = false;
			Print("[scene] " + name);
			foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) {
				if (o.activeInHierarchy) Awaken(o);
			}
		}

		// ---- life cycle and messages ----
		internal static void Awaken(GameObject go)
		{
			if (building) return;
			foreach (var c in go.components.ToList()) Awaken(c);
			foreach (var child in go.transform.children.ToList()) {
				if (child.gameObject.activeSelf) Awaken(child.gameObject);
			}
		}

		internal static void Awaken(Component c)
		{
			if (building || c.awoken || c.destroyed) return;
			c.awoken = true;
			SendTo(c, "Awake");
		}

		static MethodInfo FindMethod(Type type, string name, int args)
		{
			for (; type != null; type = type.BaseType) {
				var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a message on one component, when it has such a method.</summary>
		internal static void SendTo(Component c, string method, params object[] args)
		{
			var m = FindMethod(c.GetType(), method, args.Length) ?? (args.Length == 1 ? FindMethod(c.GetType(), method, 0) : null);
			if (m == null) return;
			var parameters = m.GetParameters();
			// A typed number reaches a float or int parameter as that type.
			if (parameters.Length == 1 && args[0] is IConvertible && parameters[0].ParameterType.IsPrimitive) {
				args = new[] { Convert.ChangeType(args[0], parameters[0].ParameterType) };
			}
			try {
				m.Invoke(c, parameters.Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				// As in Unity, a script's exception ends that call only and is logged.
				Print($"[exception] {c.GetType().Name}.{method}: {e.InnerException.GetType().Name} {e.InnerException.StackTrace.Split('\n')[0].Trim()}");
			}
		}

		/// <summary>Calls the method on every component of the object that has it.</summary>
		public static void SendMessage(GameObject go, string method, object value = null)
		{
			foreach (var c in go.components.ToList()) {
				if (!c.destroyed) {
					if (value == null) SendTo(c, method); else SendTo(c, method, value);
				}
			}
		}

		internal static void Schedule(float seconds, Object owner, Action action, string method = null)
		{
			timers.Add(((float)clock.Elapsed.TotalSeconds + seconds, owner, action, method));
		}

		/// <summary>Drops the owner's pending Invokes of that method.</summary>
		internal static void CancelInvoke(Object owner, string method)
		{
			timers.RemoveAll(t => ReferenceEquals(t.owner, owner) && t.method == method);
		}

		// ---- the frame loop ----
		static void Frame()
		{
			float now = (float)clock.Elapsed.TotalSeconds;
			Time.deltaTime = Math.Max(now - Time.time, 0.001f);
			Time.time = now;
			foreach (var k in Input.keysPressed) Input.keysDown.Add(k);
			Input.keysPressed.Clear();
			var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();
			foreach (var b in live.Where(b => b.enabled && !b.started)) {
				if (b.destroyed) continue;
				b.started = true;
				SendTo(b, "Start");
			}
			contacts.RemoveAll(p => !p.a.activeInHierarchy || !p.b.activeInHierarchy);
			foreach (var (a, b) in contacts.ToList()) {
				Touch(a, b, "OnTriggerStay2D");
			}
			foreach (var b in live) {
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) SendTo(b, "Update");
			}
			foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList()) {
				timers.Remove(t);
				if (t.owner?.destroyed != true) t.action();
			}
			Input.keysDown.Clear();
			if (pendingScene != null) ApplySceneLoad();
		}

		/// <summary>
		/// Runs frames for that many seconds of real time; the last frame starts at the end, so
		/// whatever is due by then has run.
		/// </summary>
		public static void Run(float seconds)
		{
			double end = clock.Elapsed.TotalSeconds + seconds;
			while (true) {
				double start = clock.Elapsed.TotalSeconds, next = Math.Min(start + 1.0 / 60, end);
				Frame();
				if (QuitRequested || start >= end) return;
				int wait = (int)Math.Ceiling((next - clock.Elapsed.TotalSeconds) * 1000);
				if (wait > 0) Thread.Sleep(wait);
			}
		}

		/// <summary>The object at a path (or of a name), inactive ones included, active ones first.</summary>
		public static GameObject Lookup(string path)
		{
			string[] parts = path.Split('/');
			var roots = objects.Where(o => parts.Length == 1 ? o.name == path : o.transform.parent == null && o.name == parts[0])
				.OrderBy(o => o.activeInHierarchy ? 0 : 1);
			foreach (var root in roots) {
				Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null) return t.gameObject;
			}
			return null;
		}

		/// <summary>The object's component of that kind, without adding one.</summary>
		public static T Existing<T>(GameObject go) where T : Component { return go.components.OfType<T>().FirstOrDefault(); }

		// ---- input ----
		static void Touch(GameObject a, GameObject b, string message)
		{
			Engine.SendMessage(a, message, b.GetComponent<Collider2D>());
			Engine.SendMessage(b, message, a.GetComponent<Collider2D>());
		}

		public static void BeginContact(GameObject a, GameObject b)
		{
			contacts.Add((a, b));
			Touch(a, b, "OnTriggerEnter2D");
		}

		public static void EndContact(GameObject a, GameObject b)
		{
			if (contacts.RemoveAll(p => (p.a == a && p.b == b) || (p.a == b && p.b == a)) > 0) Touch(a, b, "OnTriggerExit2D");
		}

		public static void PressKey(KeyCode key) { Input.keysPressed.Add(key); }

		public static void TouchDown(GameObject go)
		{
			touched = go;
			Input.mousePosition = Camera.main != null ? Camera.main.WorldToScreenPoint(go.transform.position) : Vector3.zero;
			SendMessage(go, "OnMouseDown");
		}

		public static void TouchMove(float dx, float dy)
		{
			Input.mousePosition = Input.mousePosition + new Vector3(dx, dy, 0);
			SendMessage(touched, "OnMouseDrag");
		}

		public static void TouchUp()
		{
			SendMessage(touched, "OnMouseUp");
			SendMessage(touched, "OnMouseUpAsButton");
		}

		public static void Pause(bool paused)
		{
			foreach (var o in objects.ToList()) SendMessage(o, "OnApplicationPause", paused);
		}

		// ---- settings ----
		public static void Configure(string dataDir, string deviceModel, int sdk)
		{
			Directory.CreateDirectory(dataDir);
			Application.persistentDataPath = Path.GetFullPath(dataDir);
			SystemInfo.deviceModel = deviceModel ?? "Stand-in Phone";
			Android.sdkLevel = sdk;
		}

		/// <summary>Clears the world and the saved prefs between tests.</summary>
		public static void Reset(string dataDir)
		{
			foreach (var o in objects.ToList()) Object.Destroy(o);
			timers.Clear();
			contacts.Clear();
			Output.Clear();
			pendingScene = null;
			QuitRequested = false;
			Configure(dataDir, null, 28);
			PlayerPrefs.Reload();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}
}
