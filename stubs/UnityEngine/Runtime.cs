// Stand-in for the Unity engine's services: Time, Application, Input, Screen, PlayerPrefs (in memory, with a file
// hook for the host), Debug, Resources, Social (never signed in), audio, Animator, renderers, cameras,
// physics (Rigidbody, box colliders, Raycast, OverlapCircleAll) and the Android activity (prints each call).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's runtime services so the game runs without the engine, using fixed values
	/// where no device is present: a constant screen size and platform, a user who is never signed
	/// in, and physics reduced to scaled boxes.
	/// </summary>
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum SystemLanguage { Chinese, English }
	public enum RuntimePlatform { OSXEditor, Android }
	public static class Application {
		public static SystemLanguage systemLanguage {
			get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English; }
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void LoadLevel(string name) { Engine.LoadAtEndOfFrame(name); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { Engine.Load(name, true); return new AsyncOperation(); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }
	public struct Touch { public Vector2 position; public TouchPhase phase; }
	public static class Input {
		public static int touchCount { get { return Engine.touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and the one touch the host set is returned, whereas Unity returns
		/// the touch at that index.
		/// </summary>
		public static Touch GetTouch(int index) { return Engine.touch.Value; }
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 960 by 640 here, whereas Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int i; return values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		// Host hooks: the save kept in a file, one "key<TAB>value" a line, as the phone keeps it.
		public static void LoadFile(string path) {
			values.Clear();
			if (File.Exists(path)) foreach (string line in File.ReadAllLines(path)) { int t = line.IndexOf('\t'); if (t > 0) values[line.Substring(0, t)] = line.Substring(t + 1); }
		}
		public static void SaveFile(string path) { File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value)); }
		public static IEnumerable<KeyValuePair<string, string>> All { get { return values.OrderBy(p => p.Key, StringComparer.Ordinal); } }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Engine.Errors++; Console.WriteLine("Error: " + message); }
	}

	public static class Resources {
		// The prefab the host registered under the path, else a blank placeholder (missing art) named by it.
		public static Object Load(string path) {
			GameObject go;
			// An unregistered path gives a new blank prefab here, whereas Unity's Resources.Load
			// returns null.
			return Engine.prefabs.TryGetValue(path, out go) ? go : Engine.NewPrefab(path);
		}
	}

	public class LocalUser { public bool authenticated { get { return false; } } public string userName { get { return ""; } } }
	public static class Social { public static LocalUser localUser = new LocalUser(); }

	public class AudioListener : Behaviour { public static bool pause; }
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}
	public class Animator : Behaviour {
		public string playing { get; private set; }
		public void Play(string stateName) { playing = stateName; }
	}
	public class Renderer : Component { public int sortingOrder; }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }

	public class Camera : Behaviour {
		static List<Camera> cameras = new List<Camera>();
		public Camera() { cameras.Add(this); }
		public static Camera[] allCameras {
			get { cameras.RemoveAll(c => c.destroyed); return cameras.Where(c => c.enabled && c.awoken && c.gameObject.activeInHierarchy).ToArray(); }
		}
		/// <summary>
		/// Both conversions return the point unchanged, whereas Unity projects it through the
		/// camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -10), new Vector3(0, 0, 1)); }
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;
		/// <summary>
		/// Mass and the physics step are left out: the force is scaled only by the frame's
		/// deltaTime, unlike Unity's default force mode, which divides by mass.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
		internal void Step(float dt) {
			if (useGravity) velocity.y -= 9.81f * dt;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Behaviour {
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		// The box as its object's scale sizes it.
		internal Vector3 box { get { Vector3 s = transform.localScale; return new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), size.z * Mathf.Abs(s.z)); } }
		internal bool Overlaps(Collider o) {
			Vector3 d = transform.position - o.transform.position, a = box, b = o.box;
			return Mathf.Abs(d.x) * 2 < a.x + b.x && Mathf.Abs(d.y) * 2 < a.y + b.y && Mathf.Abs(d.z) * 2 < a.z + b.z;
		}
		// Where the ray enters this box, if it does within max.
		internal float? Hit(Ray ray, float max) {
			float near = 0, far = max;
			Vector3 c = transform.position, size = box;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-6f) { if (o[i] < lo[i] || o[i] > hi[i]) return null; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : (float?)null;
		}
	}
	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;
		// The box as its object's scale sizes it.
		internal Vector2 box { get { Vector3 s = transform.localScale; return new Vector2(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y)); } }
		internal bool Overlaps(Collider2D o) {
			Vector3 d = transform.position - o.transform.position;
			Vector2 a = box, b = o.box;
			return Mathf.Abs(d.x) * 2 < a.x + b.x && Mathf.Abs(d.y) * 2 < a.y + b.y;
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Engine.Enabled<Collider>()) {
				float? t = c.Hit(ray, maxDistance);
				if (t.HasValue && t.Value < best) { best = t.Value; hit = new RaycastHit { collider = c, distance = t.Value, point = ray.origin + ray.direction * t.Value }; }
			}
			return hit.collider != null;
		}
	}
	public static class Physics2D {
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) {
			return Engine.Enabled<Collider2D>().Where(c => {
				Vector3 p = c.transform.position;
				Vector2 size = c.box;
				float dx = Math.Max(Math.Abs(point.x - p.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - p.y) - size.y / 2, 0);
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}
	}

	// The Android activity: each call is printed; nothing comes back.
	public class AndroidJavaObject : IDisposable {
		protected string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Dispose() { }
		public void Call(string methodName, params object[] args) { Console.WriteLine("[activity] " + methodName + (args.Length > 0 ? " " + string.Join(" ", args) : "")); }
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)new AndroidJavaObject(className + "." + fieldName); }
	}
}
