// Stand-in for the Unity engine's objects, components and frame loop. It renders nothing; it
// keeps the scene as a list of GameObjects and calls the game's callbacks the way Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Instantiate copies every field through MemberwiseClone, private and non-serialized ones
	/// included, while Unity copies only serialized fields and leaves the rest at their defaults.
	/// </summary>
	public class Object
	{
		string name_;
		internal bool destroyed;

		public virtual string name { get { return name_; } set { name_ = value; } }

		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (b is null) return !Alive(a);
			if (a is null) return !Alive(b);
			return false;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>Copies the whole hierarchy with its components; references inside the copy point at the copy.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component) (Object) original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Value is Component c) Remap(c, map);
			Engine.AddToScene(copy);
			Engine.Awaken(copy);
			return (T) map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component n = c.Copy();
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				if (n is Transform t) { go.transform = t; t.parent = null; t.children = new List<Transform>(); }
			}
			go.transform.SetParent(parent, false);
			foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			// References are redirected to the copy only in fields typed as Object or Object[] and
			// declared outside this stub's assembly, so a List of objects in the copy still points
			// at the original, unlike Unity, which remaps serialized lists as well.
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Object[] array)
					{
						var copy = (Object[]) array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (!(copy[i] is null) && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
						f.SetValue(c, copy);
					}
				}
		}

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			Engine.destroyQueue.Add(o);
		}

		public static Object[] FindSceneObjectsOfType(Type type)
		{
			// This stub returns only components, so asking for GameObject gives an empty array,
			// unlike Unity, which returns the scene's GameObjects for that type.
			return Engine.Active<Component>().Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		public bool activeSelf { get; internal set; } = true;

		public GameObject() : this("GameObject") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool addTransform)
		{
			this.name = name;
			if (addTransform)
			{
				transform = AddComponent<Transform>();
				Engine.AddToScene(this);
			}
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		/// <summary>
		/// OnEnable and OnDisable are never sent in this stub, not here and not when
		/// Behaviour.enabled changes, unlike Unity, which sends them on every activation and every
		/// enabled change.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value && inScene && !Engine.building) Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (inScene && activeInHierarchy && !Engine.building && c is MonoBehaviour b) Engine.AwakeOne(b);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal virtual Component Copy() => (Component) MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Component Copy()
		{
			var b = (MonoBehaviour) base.Copy();
			b.awoken = b.started = false;
			return b;
		}

		public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Timer { target = this, method = method, due = Time.time + time });

		public void InvokeRepeating(string method, float time, float repeatRate) => Engine.invokes.Add(new Engine.Timer { target = this, method = method, due = Time.time + time, repeat = repeatRate });

		public static void print(object message) => Debug.Log(message);
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get { return parent_; } set { SetParent(value, true); } }

		public void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parent_?.children.Remove(this);
			parent_ = value;
			value?.children.Add(this);
			if (worldPositionStays) { position = p; rotation = r; }
		}

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
			set { localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulers.x, eulers.y, eulers.z) * rotation : rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}

	/// <summary>
	/// The stand-in's own frame loop, driven by the Host and the tests: scenes are built by
	/// registered builders, and each Frame runs one 1/60 s step of the game's callbacks.
	/// </summary>
	public static class Engine
	{
		internal class Timer { public MonoBehaviour target; public string method; public float due, repeat; }

		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> lines = new List<string>();
		public static bool echo;
		public static bool building;
		internal static List<Timer> invokes = new List<Timer>();
		internal static List<Object> destroyQueue = new List<Object>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static int pendingLevel = -1;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Log(string line)
		{
			lines.Add(line);
			if (echo) Console.WriteLine(line);
		}

		public static void RegisterScene(int level, Action build) => scenes[level] = build;

		/// <summary>Takes a built object out of the scene: a prefab gets no callbacks.</summary>
		public static GameObject Prefab(GameObject o)
		{
			RemoveFromScene(o);
			return o;
		}

		internal static void AddToScene(GameObject o)
		{
			if (!o.inScene) { o.inScene = true; objects.Add(o); }
			foreach (Transform child in o.transform.children) AddToScene(child.gameObject);
		}

		static void RemoveFromScene(GameObject o)
		{
			o.inScene = false;
			objects.Remove(o);
			foreach (Transform child in o.transform.children) RemoveFromScene(child.gameObject);
		}

		/// <summary>Clears the scene and builds the given level at once.</summary>
		public static void LoadLevel(int level)
		{
			foreach (GameObject o in objects) { o.destroyed = true; foreach (Component c in o.components) c.destroyed = true; }
			objects.Clear();
			invokes.Clear();
			touching.Clear();
			pendingLevel = -1;
			building = true;
			try { scenes[level](); }
			finally { building = false; }
			foreach (GameObject o in objects.ToList()) Awaken(o);
			StartPass();
		}

		static void StartPass()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started)) { b.started = true; Send(b, "Start"); }
		}

		internal static void Awaken(GameObject o)
		{
			if (!o.activeInHierarchy) return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) AwakeOne(b);
			foreach (Transform child in o.transform.children.ToList()) Awaken(child.gameObject);
		}

		internal static void AwakeOne(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

		/// <summary>The components of this type on active objects of the scene.</summary>
		internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

		static List<MonoBehaviour> Behaviours() => Active<MonoBehaviour>().Where(Runs).ToList();

		/// <summary>Runs the frames of the given number of seconds, or until the game quits.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60) && !Application.quit; i++) Frame();
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			StartPass();
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.started) Send(b, "Update");
			foreach (Timer t in invokes.Where(t => t.due <= Time.time).ToList())
			{
				if (t.repeat > 0) t.due += t.repeat; else invokes.Remove(t);
				if (!t.target.destroyed) Send(t.target, t.method);
			}
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.started) Send(b, "LateUpdate");
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.GetComponent<Camera>() != null) Send(b, "OnPreCull");
			GUI.drawn.Clear();
			// OnGUI runs once a frame here, unlike Unity, which calls it several times a frame,
			// once for the layout and repaint events and once for each input event.
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.started) { GUI.skin = GUI.defaultSkin; Send(b, "OnGUI"); }
			Input.EndFrame();
			foreach (Object o in destroyQueue.ToList()) Remove(o);
			destroyQueue.Clear();
			invokes.RemoveAll(t => t.target.destroyed);
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
		}

		/// <summary>
		/// OnDestroy is never sent to a removed behaviour in this stub, unlike Unity, which calls
		/// it before the object goes.
		/// </summary>
		static void Remove(Object o)
		{
			o.destroyed = true;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			var go = (GameObject) o;
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
			foreach (Component each in go.components) each.destroyed = true;
			go.transform.parent_?.children.Remove(go.transform);
			objects.Remove(go);
		}

		internal static void Colliding(Collider a, Collider b, bool overlap)
		{
			if (!overlap) { touching.Remove((a, b)); return; }
			if (!touching.Add((a, b))) return;
			foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", b);
			foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", a);
		}

		/// <summary>Calls the named method if the component's class has one; an exception is written out, as Unity does.</summary>
		public static void Send(MonoBehaviour b, string name, params object[] args)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[(type, name)] = m;
			}
			try { m?.Invoke(b, args); }
			catch (TargetInvocationException e) { Log("Exception in " + type.Name + "." + name + ": " + e.InnerException); }
		}
	}
}
