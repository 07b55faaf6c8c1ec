// Stand-in for the Unity player loop, with UnityEngine's Time, Application, Debug and LogType (Unity is not on this machine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// Drives the game for the player and the tests: scenes, frames, lifecycle messages, coroutines.
	public static class Engine {
		/// <summary>
		/// Every frame adds this fixed step to game time, unlike Unity, where frame time follows
		/// the real clock.
		/// </summary>
		public static float FrameTime = 0.05f;
		/// <summary>
		/// Application.persistentDataPath returns this folder beside the program rather than
		/// Unity's per-platform user data folder.
		/// </summary>
		public static string DataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static event Action<LogType, string> Logged;
		public static List<string> Errors = new List<string>();
		// Live objects in creation order (a copy, safe to change the scene while walking it).
		public static IEnumerable<GameObject> AllObjects => objects.ToArray();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, double at)> destroys = new List<(Object, double)>();
		internal static Action EndOfFrame;
		internal static bool building;
		internal static double now, levelStart;
		internal static int frame;
		internal static string level = "", pendingLevel;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		public static void Reset() {
			foreach (var go in objects.ToArray()) Kill(go, false);
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			EndOfFrame = null;
			now = levelStart = 0;
			frame = 0;
			level = "";
			pendingLevel = null;
			building = false;
			Errors.Clear();
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// Destroys every object, builds the scene, then wakes it.
		public static void LoadScene(string name) {
			pendingLevel = null;
			if (!scenes.TryGetValue(name, out var build)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) Kill(go, true);
			destroys.RemoveAll(d => !d.obj);
			level = name;
			levelStart = now;
			building = true;
			try { build(); } catch (Exception e) { Debug.LogException(e); } finally { building = false; }
			AwakePass();
		}

		public static void Frame() {
			frame++;
			Input.NextFrame();
			WWW.Settle();
			AwakePass();
			foreach (var go in objects.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour b && b.awoken && !b.started && b.enabled && Live(b)) {
						b.started = true;
						if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
					}
			// This loop sends Update only, while Unity also sends FixedUpdate and LateUpdate each
			// frame.
			foreach (var go in objects.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour b && b.started && b.enabled && Live(b)) Call(b, "Update");
			foreach (var r in coroutines.ToArray())
				if (!r.done && r.stepped < frame && Ready(r)) Step(r);
			foreach (var r in coroutines.ToArray())
				if (!r.done && r.wait is WaitForEndOfFrame) Step(r);
			Action end = EndOfFrame;
			EndOfFrame = null;
			end?.Invoke();
			foreach (var d in destroys.Where(d => d.at <= now + 1e-6).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			now += FrameTime;
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		public static void Run(float seconds) {
			double end = now + seconds - 1e-6;
			while (now < end) Frame();
		}

		public static void SetMouse(Vector3 screenPosition, bool held) => Input.SetState(screenPosition, held);

		static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

		static void AwakePass() {
			foreach (var go in objects.ToArray())
				foreach (var c in go.components.ToArray()) Awaken(c);
		}
		internal static void Awaken(Component c) {
			if (c.awoken || !Live(c)) return;
			c.awoken = true;
			Call(c, "Awake");
		}
		// Wakes an object that became active and its children (not while a scene is being built).
		internal static void AwakeTree(GameObject go) {
			if (building || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) Awaken(c);
			foreach (Transform t in go.transform) AwakeTree(t.gameObject);
		}

		internal static void DestroyNow(Object o) {
			if (!o) return;
			if (o is GameObject go) {
				Kill(go, true);
				go.transform.parent?.children.Remove(go.transform);
			} else if (o is Component c) {
				Kill(c, true);
				c.gameObject.components.Remove(c);
			} else o.destroyed = true;
		}
		static void Kill(GameObject go, bool notify) {
			foreach (Transform t in go.transform) Kill(t.gameObject, notify);
			foreach (var c in go.components.ToArray()) Kill(c, notify);
			go.destroyed = true;
			objects.Remove(go);
		}
		static void Kill(Component c, bool notify) {
			if (notify && c.awoken && !c.destroyed) Call(c, "OnDestroy");
			c.destroyed = true;
			StopCoroutines(r => ReferenceEquals(r.owner, c));
		}

		// Message methods are found by name, private too, from the most derived class down to the scripts' first base.
		internal static MethodInfo Method(Type type, string name, bool withArg) {
			if (methods.TryGetValue((type, name, withArg), out var m)) return m;
			for (var t = type; m == null && t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
			return methods[(type, name, withArg)] = m;
		}
		internal static object Call(object target, string name) {
			var m = Method(target.GetType(), name, false);
			return m == null ? null : Invoke(target, m, null);
		}
		// An exception in a message method is logged and the game goes on.
		internal static object Invoke(object target, MethodInfo m, object arg) {
			try {
				var ps = m.GetParameters();
				if (ps.Length == 0) return m.Invoke(target, null);
				var type = ps[0].ParameterType;
				return m.Invoke(target, new[] { arg == null || type.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, type) });
			} catch (Exception e) {
				Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
				return null;
			}
		}

		// The first step runs at once, as in Unity.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var r = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(r);
			Step(r);
			return r;
		}
		internal static void StopCoroutines(Predicate<Coroutine> which) {
			foreach (var r in coroutines) if (which(r)) r.done = true;
			coroutines.RemoveAll(r => r.done);
		}
		static bool Ready(Coroutine r) => r.wait switch {
			WaitForSeconds => now + 1e-6 >= r.until,
			Coroutine c => c.done,
			WWW w => w.isDone,
			WaitForEndOfFrame => false,
			_ => true,
		};
		static void Step(Coroutine r) {
			r.stepped = frame;
			bool more;
			try { more = r.routine.MoveNext(); } catch (Exception ex) { Debug.LogException(ex); more = false; }
			if (r.done) return;
			if (!more) {
				r.done = true;
				coroutines.Remove(r);
				if (r.waiter != null && !r.waiter.done) Step(r.waiter);
				return;
			}
			object y = r.routine.Current;
			if (y is IEnumerator e) y = r.owner.StartCoroutine(e);
			if (y is Coroutine c && !c.done) c.waiter = r;
			if (y is WaitForSeconds w) r.until = now + w.seconds;
			r.wait = y;
		}

		internal static void Write(LogType type, string message) {
			// Messages go to standard output, with their type in front unless they are plain logs.
			// Errors and exceptions are also kept in Errors, which has no counterpart in Unity.
			Console.WriteLine(type == LogType.Log ? message : "[" + type + "] " + message);
			if (type == LogType.Error || type == LogType.Exception) Errors.Add(message);
			Logged?.Invoke(type, message);
		}
	}

	/// <summary>
	/// Unity's LogType also has Assert between Error and Warning, so Warning, Log and Exception are
	/// each one lower here than in Unity.
	/// </summary>
	public enum LogType { Error, Warning, Log, Exception }

	public static class Debug {
		public static void Log(object message) => Engine.Write(LogType.Log, message + "");
		public static void LogWarning(object message) => Engine.Write(LogType.Warning, message + "");
		public static void LogError(object message) => Engine.Write(LogType.Error, message + "");
		public static void LogException(Exception exception) => Engine.Write(LogType.Exception, exception.ToString());
	}

	// Game time: the player advances frames of Engine.FrameTime.
	public static class Time {
		public static float timeSinceLevelLoad => (float)(Engine.now - Engine.levelStart);
	}

	public static class Application {
		public static string loadedLevelName => Engine.level;
		public static string persistentDataPath => Engine.DataPath;
		// Applied at the end of the frame.
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		// There is no browser: the URL is logged.
		public static void OpenURL(string url) => Debug.Log("[OpenURL] " + url);
		// No renderer: a blank PNG of the screen's size, written at the end of the frame as Unity does, not by this call.
		public static void CaptureScreenshot(string filename) {
			Engine.EndOfFrame += () => {
				Directory.CreateDirectory(Engine.DataPath);
				File.WriteAllBytes(Path.Combine(Engine.DataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
			};
		}
	}
}
