// Stand-in for the Unity engine (namespace UnityEngine): it runs the scripts (objects, components,
// messages, coroutines, levels, resources, the pointer) and draws nothing. Only the members the
// project calls; Host.cs is the engine's frame loop and the small API the start and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }
		internal virtual bool Gone { get { return destroyed; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.Gone, bn = ReferenceEquals(b, null) || b.Gone;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { if (o != null) Host.destroyQueue.Add(o); }
		public static void DestroyImmediate(Object o) { if (o != null) o.DestroyNow(); }
		internal virtual void DestroyNow() { destroyed = true; }
		public static void DontDestroyOnLoad(Object o) { ((o as Component) != null ? ((Component)o).gameObject : (GameObject)o).kept = true; }
		/// <summary>
		/// Only a GameObject can be cloned here, and a component fails the cast and throws, whereas
		/// Unity clones the component's object and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Clone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool _active = true, kept, asset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			asset = Host.assetMode;
			if (!asset) Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy { get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		// active sets the object alone, SetActiveRecursively the object and its children.
		public bool active { get { return _active; } set { SetActive(value, false); } }
		public void SetActiveRecursively(bool state) { SetActive(state, true); }

		void SetActive(bool state, bool recursive)
		{
			List<GameObject> tree = Tree();
			List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
			if (recursive) foreach (GameObject g in tree) g._active = state;
			else _active = state;
			for (int i = 0; i < tree.Count; i++)
				if (tree[i].activeInHierarchy != before[i])
					foreach (Behaviour b in tree[i].components.OfType<Behaviour>().ToList())
					{
						// Coroutines stop when their object is deactivated.
						if (before[i] && b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
						if (b.awake && b.enabled) Host.Send(b, before[i] ? "OnDisable" : "OnEnable");
					}
		}

		internal List<GameObject> Tree()
		{
			List<GameObject> l = new List<GameObject> { this };
			for (int i = 0; i < l.Count; i++) l.AddRange(l[i].transform.children.Select(c => c.gameObject));
			return l;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			// Searches breadth-first and includes inactive objects, whereas Unity searches
			// depth-first and, without includeInactive, returns components only on active objects.
			return Tree().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour) Host.Awaken((Behaviour)(object)c);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string method, object value)
		{
			// A message no component handles is dropped silently, unlike Unity, whose default
			// SendMessage logs an error for a missing receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Host.Send(b, method, value);
		}

		// Only active objects are found.
		public static GameObject Find(string name)
		{
			// Matches the whole name exactly, so a path with slashes finds nothing, unlike Unity.
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		internal override void DestroyNow()
		{
			foreach (GameObject g in Tree().AsEnumerable().Reverse())
			{
				foreach (Component c in g.components.ToList()) c.DestroyNow();
				g.destroyed = true;
				Host.objects.Remove(g);
			}
			transform.SetParent(null);
		}

		// Instantiate: the object with its children and components, public fields copied and
		// references inside the copied tree pointed at the copies.
		internal GameObject Clone()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(this, null, map);
			copy.name = name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			foreach (GameObject g in copy.Tree())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Host.Awaken(b);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer, _active = source._active };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.SetParent(parent);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			// Copies only public fields of the project's classes, so unlike Unity, private fields
			// marked SerializeField keep the new instance's own values.
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || t.Namespace == "UnityEngine") && !f.IsNotSerialized && t != typeof(MonoBehaviour))
						f.SetValue(target, Remap(f.GetValue(source), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object c;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out c) ? c : o;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			if (v != null && v.GetType().IsClass && Attribute.IsDefined(v.GetType(), typeof(SerializableAttribute)) && v.GetType().Namespace == null)
			{
				object n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool Gone { get { return destroyed || ReferenceEquals(gameObject, null) || gameObject.destroyed; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			Behaviour b = this as Behaviour;
			if (b != null && b.awake)
			{
				if (b.isActiveAndEnabled) Host.Send(b, "OnDisable");
				Host.Send(b, "OnDestroy");
			}
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		[NonSerialized] internal bool awake;
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awake && gameObject.activeInHierarchy) Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal string name;
		internal float wakeAt;
		internal int frame;
		internal bool dead;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string method)
		{
			return Host.StartRoutine(this, (IEnumerator)Host.Method(GetType(), method, 0).Invoke(this, null), method);
		}
		public void StopCoroutine(string method) { foreach (Coroutine r in routines) if (r.name == method) r.dead = true; }
		public void StopAllCoroutines() { foreach (Coroutine r in routines) r.dead = true; }

		// A parameterless method, found on the class or its bases, called after the delay.
		public void Invoke(string method, float time) { StartCoroutine(InvokeLater(method, time)); }
		IEnumerator InvokeLater(string method, float time)
		{
			yield return new WaitForSeconds(time);
			Host.Send(this, method, null, 0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		Quaternion _localRotation = Quaternion.identity;
		public Vector3 localPosition;

		public Transform parent { get { return _parent; } set { Vector3 p = position; SetParent(value); position = p; } }
		internal void SetParent(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
		}
		/// <summary>
		/// Looks only among direct children, whereas Unity's Transform.Find also follows
		/// slash-separated paths.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

		public Vector3 position
		{
			// Parent rotation and scale are ignored, unlike Unity, so local (1, 0, 0) under a
			// parent at (5, 0, 0) turned 90 degrees gives (6, 0, 0).
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value.Normalized(); } }
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set
			{
				Quaternion p = _parent == null ? Quaternion.identity : _parent.rotation;
				localRotation = new Quaternion(-p.x, -p.y, -p.z, p.w) * value;
			}
		}
		public void Rotate(Vector3 axis, float angle) { localRotation = _localRotation * Quaternion.AngleAxis(angle, axis); }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip, oneShot;
		public bool loop, mute;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true once set, whereas Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip sound) { oneShot = sound; }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 1f;
		// The active camera tagged MainCamera.
		public static Camera main
		{
			get { return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		public static Camera mainCamera { get { return main; } }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, whereas Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Shader shader;
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0f; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Resources/<path>.xml or .txt beside the build as a TextAsset; else the prefab the host
		// registered for the path; else a blank placeholder named after the path's last part.
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			Func<GameObject> build;
			Host.assetMode = true;
			try
			{
				// A missing path still yields an object here, where Unity returns null.
				return Host.prefabs.TryGetValue(path, out build) ? build() : new GameObject(Path.GetFileName(path));
			}
			finally { Host.assetMode = false; }
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			if (type.IsInstanceOfType(o)) return o;
			// A resource of another type gives a blank instance of the requested type, where Unity
			// returns null.
			Object placeholder = (Object)Activator.CreateInstance(type, true);
			placeholder.name = Path.GetFileName(path);
			return placeholder;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		// A setting of the stand-in: where saves go.
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "hogame");

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Host.levels.Count) Debug.LogError("Level " + index + " is not in the build");
			else Host.nextLevel = index;
		}
		public static void LoadLevel(string name)
		{
			int index = Host.levels.FindIndex(l => l.Key == name);
			if (index < 0) Debug.LogError("Level '" + name + "' is not in the build");
			else LoadLevel(index);
		}
	}

	public static class Time
	{
		public static float time { get { return Host.time; } }
		/// <summary>
		/// Fixed at 0.02 seconds, while Unity's deltaTime varies with the frame rate.
		/// </summary>
		public static float deltaTime { get { return Host.step; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message); }
		public static void LogError(object message) { Host.Print("ERROR " + message); }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButtonUp(int button) { return Host.released == button; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the object the host has put under the pointer: active, its collider enabled, its
		// layer in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			// The ray and the distance are ignored, unlike Unity's geometric cast.
			hit = new RaycastHit();
			GameObject g = Host.pointed;
			if (g == null || !g.activeInHierarchy || g.collider == null || !g.collider.enabled || (layerMask & (1 << g.layer)) == 0) return false;
			hit.collider = g.collider;
			return true;
		}
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		public int value { get; set; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		// The layer settings are engine settings: each name gets its own number, always the same.
		public static int NameToLayer(string name)
		{
			int layer;
			// Unknown names get the next number from 8 up (first 8, then 9), where Unity returns
			// -1 for a name not in its settings.
			if (!layers.TryGetValue(name, out layer)) layers[name] = layer = 8 + layers.Count;
			return layer;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
