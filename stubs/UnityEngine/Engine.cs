// Stand-in for the Unity engine's player loop (not Unity API): the scene, Awake/OnEnable/Start/Update/FixedUpdate/
// OnDisable, Invoke, coroutines, messages, Instantiate, Destroy, level loading, triggers; and the few hooks the host
// and the tests use: RegisterScene, NewPrefab, Load, Run, Touch, Key, Methods, Errors, Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Pending { public object owner; public string method; public float due; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static bool buildingAsset;
		static int building;
		static string pendingLevel;
		static float fixedTime;
		static HashSet<(Object, Object)> touching = new HashSet<(Object, Object)>();
		internal static Touch? touch;
		internal static KeyCode? key;
		public static int Errors;

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		public static GameObject NewPrefab(string path) {
			buildingAsset = true;
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			buildingAsset = false;
			prefabs[path] = go;
			return go;
		}
		public static GameObject[] SceneObjects() { return objects.Where(g => g.inScene && g.activeInHierarchy).ToArray(); }
		public static void Touch(Vector2 position, TouchPhase phase) { touch = new Touch { position = position, phase = phase }; }
		public static void Key(KeyCode k) { key = k; }
		public static void Reset() {
			foreach (GameObject g in objects.Where(g => g.inScene && g.transform.parent == null).ToList()) Remove(g);
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); touching.Clear();
			scenes.Clear(); prefabs.Clear();
			pendingLevel = null; touch = null; key = null; Errors = 0; fixedTime = 0;
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0; AudioListener.pause = false;
		}

		// Loads a scene now: the current scene is emptied (unless additive) and the registered builder runs.
		public static void Load(string name, bool additive = false) {
			Action builder;
			if (!scenes.TryGetValue(name, out builder)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (!additive) {
				foreach (GameObject g in objects.Where(g => g.inScene && g.transform.parent == null).ToList()) Remove(g);
				touching.Clear();
			}
			Build(builder);
		}
		internal static void LoadAtEndOfFrame(string name) { pendingLevel = name; }
		internal static void Build(Action builder) {
			int before = objects.Count;
			building++;
			try { builder(); } finally { building--; }
			foreach (GameObject g in objects.Skip(before).ToList()) if (g.inScene && g.activeInHierarchy) Wake(g);
		}

		// One frame of dt seconds of unscaled time.
		public static void Run(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			StartPending();
			fixedTime += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (fixedTime >= 0.02f) {
				fixedTime -= 0.02f;
				Time.deltaTime = 0.02f;
				StartPending();
				foreach (Behaviour b in Enabled<Behaviour>()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "FixedUpdate");
				foreach (Rigidbody r in Enabled<Rigidbody>()) r.Step(0.02f);
				Triggers();
			}
			Time.deltaTime = frameDelta;
			foreach (Behaviour b in Enabled<Behaviour>()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList()) {
				if (invokes.Remove(p)) Call((Component)p.owner, p.method);
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (coroutines.Contains(c) && !Step(c)) coroutines.Remove(c);
			}
			touch = null; key = null;
			EndOfFrame();
		}

		static void StartPending() {
			// Starts newly made behaviours in at most ten rounds per call, and any made after that
			// wait for the next call, whereas Unity starts every new behaviour before its first
			// Update.
			for (int round = 0; round < 10; round++) {
				List<Behaviour> todo = Enabled<Behaviour>().Where(b => !b.started).ToList();
				if (todo.Count == 0) return;
				foreach (Behaviour b in todo)
					if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			}
		}

		// Enabled behaviours on active scene objects, as a snapshot in creation order.
		internal static List<T> Enabled<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject g in objects.ToList())
				if (g.inScene && g.activeInHierarchy)
					foreach (Component c in g.components.ToList())
						if (c is T && c.awoken && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) list.Add((T)c);
			return list;
		}

		static void EndOfFrame() {
			while (destroyQueue.Count > 0) {
				List<Object> q = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (Object o in q) {
					if (o.destroyed) continue;
					GameObject g = o as GameObject;
					if (g != null) Remove(g);
					else RemoveComponent((Component)o);
				}
			}
			if (pendingLevel != null) { string name = pendingLevel; pendingLevel = null; Load(name); }
		}

		/// <summary>
		/// No OnDestroy message is ever sent here, unlike Unity, which sends one to each component
		/// of a destroyed object.
		/// </summary>
		static void Remove(GameObject g) {
			if (g.activeInHierarchy) Disable(g);
			foreach (Transform t in g.transform.Tree().ToList()) {
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) Forget(c);
				objects.Remove(t.gameObject);
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}
		static void RemoveComponent(Component c) {
			if (c is Behaviour && ((Behaviour)c).enabled && c.awoken && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
			c.gameObject.components.Remove(c);
			Forget(c);
		}
		static void Forget(Component c) {
			c.destroyed = true;
			invokes.RemoveAll(p => p.owner == (object)c);
			coroutines.RemoveAll(r => r.owner == c);
		}

		// Awake (and OnEnable) for the not yet woken components of an object that became active in the scene.
		internal static void Wake(GameObject g) {
			if (building > 0 || !g.inScene) return;
			foreach (Transform t in g.transform.Tree().ToList()) {
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToList()) {
					if (c.destroyed) continue;
					if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
					if (c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnEnable");
				}
			}
		}
		internal static void Disable(GameObject g) {
			if (!g.inScene) return;
			foreach (Transform t in g.transform.Tree().ToList())
				foreach (Component c in t.gameObject.components.ToList()) {
					if (c is Behaviour && ((Behaviour)c).enabled && c.awoken) Call(c, "OnDisable");
					coroutines.RemoveAll(r => r.owner == c);
				}
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step(Coroutine c) {
			try {
				// The yielded value is never read, so WaitForSeconds, a nested coroutine and null
				// each wait just one frame, unlike Unity.
				if (!c.routine.MoveNext()) return false;
				return true;
			} catch (Exception e) { Report(e); return false; }
		}

		// Methods by name, any visibility, declared on the type or its bases.
		static Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		public static MethodInfo[] Methods(Type type, string name) {
			MethodInfo[] found;
			if (!methodCache.TryGetValue((type, name), out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methodCache[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		// An engine-called method: an exception is printed with its stack and counted, and the frame goes on.
		internal static void Call(Component c, string name, params object[] args) {
			MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == args.Length);
			if (m == null || c.destroyed) return;
			Invoke(m, c, args);
		}
		static void Invoke(MethodInfo m, object target, object[] args) {
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}
		internal static void Report(Exception e) { Errors++; Console.WriteLine("Exception: " + e); }

		// SendMessage to one object's MonoBehaviours; true when some method of that name was found.
		internal static bool Send(GameObject g, string name, object value, bool hasValue, bool require) {
			if (!g.activeInHierarchy) return false;
			bool found = false;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) {
				foreach (MethodInfo m in Methods(mb.GetType(), name)) {
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1) continue;
					found = true;
					if (ps.Length == 0) Invoke(m, mb, new object[0]);
					else if (hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) Invoke(m, mb, new[] { value });
					else Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": wrong parameter " + (hasValue ? value : "(none)"));
					break;
				}
			}
			if (!found && require) Debug.LogError("SendMessage " + name + " has no receiver!");
			return found;
		}

		// Instantiate: copies the hierarchy, fresh component instances with their serialized fields copied and
		// references into the copied hierarchy pointed at the copies; the copy is in the scene and woken at once.
		internal static Object Copy(Object original, Vector3? position) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (position.HasValue) root.transform.position = position.Value;
			if (building == 0 && root.activeInHierarchy) Wake(root);
			return map[original];
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer;
			if (parent != null) go.transform.parent = parent;
			if (!src.activeSelf) go.SetActive(false);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object copy; return map.TryGetValue(o, out copy) ? copy : o; }
			Array a = value as Array;
			if (a != null) {
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			IList l = value as IList;
			if (l != null) {
				IList n = (IList)Activator.CreateInstance(value.GetType());
				foreach (object x in l) n.Add(Remap(x, map));
				return n;
			}
			// Any other reference, such as an instance of a plain serializable class, stays shared
			// between original and copy, whereas Unity's Instantiate gives the copy its own.
			return value;
		}

		// Trigger pairs: enter on the step the boxes start to overlap, stay while they do; a pair ends when either
		// collider is disabled, inactive or destroyed.
		static void Triggers() {
			// Unlike Unity, 2D pairs fire whether or not either collider is a trigger, neither
			// kind needs a Rigidbody, 3D pairs never get OnTriggerStay, and no exit message is
			// ever sent.
			List<Collider2D> c2 = Enabled<Collider2D>();
			for (int i = 0; i < c2.Count; i++)
				for (int j = i + 1; j < c2.Count; j++)
					Pair(c2[i], c2[j], c2[i].Overlaps(c2[j]), "OnTriggerEnter2D", "OnTriggerStay2D");
			List<Collider> c3 = Enabled<Collider>();
			for (int i = 0; i < c3.Count; i++)
				for (int j = i + 1; j < c3.Count; j++)
					Pair(c3[i], c3[j], (c3[i].isTrigger || c3[j].isTrigger) && c3[i].Overlaps(c3[j]), "OnTriggerEnter", null);
			HashSet<Object> live = new HashSet<Object>(c2.Concat<Component>(c3));
			touching.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
		}
		static void Pair(Component a, Component b, bool overlap, string enter, string stay) {
			var key = (a as Object, b as Object);
			if (!overlap) { touching.Remove(key); return; }
			string msg = touching.Add(key) ? enter : stay;
			if (msg == null) return;
			foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!b.destroyed && a.gameObject.activeInHierarchy) Call(mb, msg, b);
			foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!a.destroyed && b.gameObject.activeInHierarchy) Call(mb, msg, a);
		}
	}
}
