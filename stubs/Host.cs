// Stand-in for the Unity engine's player loop, and the small API through which the start
// (example/) and the tests do the engine's part: register levels and prefabs, load a level,
// run frames of game time, put an object under the pointer, release a mouse button.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 0.02f;
		public static float time { get; private set; }
		public static readonly List<string> log = new List<string>();
		public static readonly List<Exception> exceptions = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<string, System.Action>> levels = new List<KeyValuePair<string, System.Action>>();
		internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static List<Behaviour> pending;
		internal static bool assetMode;
		internal static int nextLevel = -1, released = -1;
		internal static GameObject pointed;
		static int frame;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void AddLevel(string name, System.Action build) { levels.Add(new KeyValuePair<string, System.Action>(name, build)); }
		public static void AddPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

		// Builds objects as a scene holds them: Awake and OnEnable once all are built.
		public static void Build(System.Action build)
		{
			pending = new List<Behaviour>();
			try { build(); }
			finally
			{
				List<Behaviour> built = pending;
				pending = null;
				foreach (Behaviour b in built) Awaken(b);
			}
		}

		public static void LoadLevel(string name)
		{
			Application.LoadLevel(name);
			EndFrame();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / step); n > 0; n--) Frame();
		}

		// Puts the active object of that name under the pointer (nothing, if there is none).
		public static void Over(string name) { pointed = GameObject.Find(name); }

		// Releases a mouse button: the next frame sees it.
		public static void Release(int button)
		{
			released = button;
			try { Frame(); }
			finally { released = -1; }
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) g.DestroyNow();
			objects.Clear();
			destroyQueue.Clear();
			levels.Clear();
			prefabs.Clear();
			log.Clear();
			exceptions.Clear();
			nextLevel = released = -1;
			pointed = null;
			frame = 0;
			time = 0f;
			Application.loadedLevel = -1;
			Application.loadedLevelName = null;
		}

		internal static void Print(object message)
		{
			string line = string.Format("[{0,7:F2}] {1}", time, message);
			log.Add(line);
			Console.WriteLine(line);
		}

		static void Frame()
		{
			frame++;
			time = frame * step;
			foreach (MonoBehaviour b in Live()) if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Live()) if (b.started && b.isActiveAndEnabled) Send(b, "Update");
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				foreach (Coroutine r in b.routines.ToList())
					if (!r.dead && !b.Gone && r.frame < frame && time + 1e-4f >= r.wakeAt) Step(r);
				b.routines.RemoveAll(r => r.dead);
			}
			EndFrame();
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		// Destroys at the end of the frame, then loads the level asked for: every object not kept
		// goes, the level is built, and every active behaviour hears OnLevelWasLoaded.
		static void EndFrame()
		{
			foreach (Object o in destroyQueue.ToList()) Object.DestroyImmediate(o);
			destroyQueue.Clear();
			if (nextLevel < 0) return;
			int level = nextLevel;
			nextLevel = -1;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) g.DestroyNow();
			Application.loadedLevel = level;
			Application.loadedLevelName = levels[level].Key;
			Build(levels[level].Value);
			foreach (MonoBehaviour b in Live()) if (b.enabled) Send(b, "OnLevelWasLoaded", level);
		}

		internal static void Awaken(Behaviour b)
		{
			if (b.gameObject.asset) return;
			if (pending != null) { pending.Add(b); return; }
			if (b.awake) return;
			b.awake = true;
			Send(b, "Awake");
			if (b.isActiveAndEnabled) Send(b, "OnEnable");
		}

		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			Coroutine r = new Coroutine { routine = routine, name = name };
			b.routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			try
			{
				if (!r.routine.MoveNext()) { r.dead = true; return; }
			}
			catch (Exception e) { r.dead = true; Fail(e); return; }
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.wakeAt = wait == null ? 0f : time + wait.seconds;
			r.frame = frame;
		}

		// A message is found by name on the class or its bases, public or not.
		internal static MethodInfo Method(Type type, string name, int parameters = 1)
		{
			string key = type.FullName + "." + name + parameters;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= parameters);
			return methods[key] = m;
		}

		internal static void Send(Component c, string message, object value = null, int parameters = 1)
		{
			MethodInfo m = Method(c.GetType(), message, parameters);
			if (m == null)
			{
				if (parameters == 0) Debug.LogError("Trying to Invoke method: " + c.GetType().Name + "." + message + " couldn't be called.");
				return;
			}
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Fail(e.InnerException); }
		}

		// As in Unity, a script's exception is logged and the game goes on.
		static void Fail(Exception e)
		{
			exceptions.Add(e);
			Print("ERROR " + e);
		}
	}
}
