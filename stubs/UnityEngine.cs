// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that the game's
// scripts call, and a small frame loop that runs the scripts as Unity does. Engine is the host's side:
// it registers the scenes that Application.LoadLevel builds, keeps prefabs out of the scene and steps
// frames. Nothing is rendered; screen points are world x, y and rays look along +z.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		static List<GameObject> loaded = new List<GameObject>();
		static bool loading;
		internal static double now;
		static int frame;

		class Routine : Coroutine { public MonoBehaviour owner; public string name; public IEnumerator body; public double due; public bool endOfFrame; public int frame; }
		class Timer { public double due; public int frame; public Action action; }
		static List<Routine> routines = new List<Routine>();
		static List<Timer> timers = new List<Timer>();

		/// <summary>Builds a registered scene: every object but the DontDestroyOnLoad ones goes, then
		/// Awake and OnEnable run once the whole new scene exists.</summary>
		public static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.persistent) Object.Destroy(go);
			loading = true;
			loaded.Clear();
			try { Scenes[name](); } finally { loading = false; }
			foreach (GameObject go in loaded.ToArray())
				if (go.transform.parent == null && go.activeSelf) SetActive(go, true);
		}

		/// <summary>Takes an object out of the scene, as a prefab that Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			loaded.Remove(go);
			return go;
		}

		/// <summary>One frame: Start where due, Update, coroutines, delayed calls, then end of frame.</summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			frame++;
			now += deltaTime;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && Alive(b)) { b.started = true; Call(b, "Start"); }
			// Only Start and Update run each frame; Unity's FixedUpdate, LateUpdate and OnGUI are
			// never called here.
			foreach (MonoBehaviour b in live)
				if (Alive(b)) Call(b, "Update");
			Resume(r => !r.endOfFrame && r.due <= now && r.frame < frame);
			foreach (Timer t in timers.Where(t => t.due <= now && t.frame < frame).ToList())
			{
				timers.Remove(t);
				try { t.action(); } catch (Exception e) { Debug.LogException(e); }
			}
			Resume(r => r.endOfFrame);
			Input.mouseDown = Input.mouseUp = false;
			Input.touches = new Touch[0];
		}

		/// <summary>Back to an empty world: no objects, no saved prefs, time 0, Facebook logged out.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			routines.Clear();
			timers.Clear();
			now = 0;
			frame = 0;
			PlayerPrefs.DeleteAll();
			Debug.logs.Clear();
			FB.Reset();
		}

		internal static void At(double due, Action action)
		{
			timers.Add(new Timer { due = due, frame = frame, action = action });
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(g => g.activeInHierarchy).ToList();
		}

		internal static bool IsLive(GameObject go)
		{
			return !loading && go.inScene && go.activeInHierarchy;
		}

		static bool Alive(MonoBehaviour b)
		{
			return !b.destroyed && b.gameObject.activeInHierarchy;
		}

		internal static void Add(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			if (loading) loaded.Add(go);
		}

		internal static void Enable(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (Alive(b)) Call(b, "OnEnable");
		}

		internal static void SetActive(GameObject go, bool active)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (active) Enable(b);
				else { Call(b, "OnDisable"); routines.RemoveAll(r => r.owner == b); }
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) SetActive(child.gameObject, active);
		}

		internal static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name };
			Step(r);
			return r;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			routines.RemoveAll(r => r.owner == owner && r.name == name);
		}

		static void Resume(Func<Routine, bool> due)
		{
			foreach (Routine r in routines.Where(r => due(r) && !(r.body.Current is Coroutine inner && !inner.done)).ToList())
			{
				routines.Remove(r);
				if (Alive(r.owner)) Step(r);
			}
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e) { Debug.LogException(e); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.due = now + (wait != null ? wait.seconds : 0);
			r.endOfFrame = r.body.Current is WaitForEndOfFrame;
			r.frame = frame;
			routines.Add(r);
		}
	}

	public class Object
	{
		internal bool destroyed;
		string mName;
		public virtual string name { get { return mName; } set { mName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj, float t = 0f)
		{
			// Destroy with no delay takes effect at once here, whereas Unity destroys the object
			// only after the current Update loop.
			if (t > 0) { Engine.At(Engine.now + t, () => Destroy(obj)); return; }
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				if (Engine.IsLive(go)) Engine.SetActive(go, false);
				go.Kill();
			}
			else if (c != null)
			{
				if (c is MonoBehaviour && Engine.IsLive(c.gameObject)) Engine.Call(c, "OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.persistent = true;
		}

		/// <summary>Copies a prefab: its tag and each component with its field values, placed as given.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject prefab = (GameObject)original;
			GameObject go = new GameObject(prefab.name + "(Clone)");
			go.tag = prefab.tag;
			go.SetActive(prefab.activeSelf);
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.transform.localScale = prefab.transform.localScale;
			// Only the prefab's own components are copied, each with MemberwiseClone, and child
			// objects are not copied, unlike Unity's Instantiate, which clones the whole
			// hierarchy.
			foreach (Component pc in prefab.components.Where(x => !(x is Transform)))
			{
				Component c = (Component)pc.MemberwiseClone();
				c.gameObject = go;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
				go.components.Add(c);
			}
			if (Engine.IsLive(go)) Engine.SetActive(go, true);
			return go;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene, persistent;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool wasLive = Engine.IsLive(this);
			active = value;
			if (wasLive != Engine.IsLive(this)) Engine.SetActive(this, value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && Engine.IsLive(this)) Engine.Enable(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Calls the named method on every script of this object (the host raises triggers and clicks so).</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped without a word, whereas Unity's SendMessage,
			// with its default option, logs an error when nothing receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
		}

		public static GameObject Find(string name)
		{
			// Compares the whole name only, whereas Unity's Find also accepts a path through
			// parents separated by '/'.
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Live().Where(g => g.tag == tag).ToArray();
		}

		internal void Kill()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			transform.parent = null;
			inScene = false;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(this, routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Engine.Run(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.Stop(this, methodName);
		}
	}

	/// <summary>Keeps world positions: moving a parent moves its children with it.</summary>
	public class Transform : Component
	{
		Vector3 mPosition;
		Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Quaternion localRotation;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// rotation is the local rotation with no parent applied, unlike Unity's world rotation.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Vector3 position
		{
			get { return mPosition; }
			set
			{
				Vector3 delta = value - mPosition;
				mPosition = value;
				foreach (Transform child in children) child.position = child.position + delta;
			}
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			// Only axis.z turns the position, about the z axis through point, whereas Unity's
			// RotateAround turns about any axis.
			float r = angle * axis.z * (float)Math.PI / 180f;
			Vector3 o = position - point;
			position = point + new Vector3(o.x * (float)Math.Cos(r) - o.y * (float)Math.Sin(r), o.x * (float)Math.Sin(r) + o.y * (float)Math.Cos(r), o.z);
			localRotation = Quaternion.Euler(localRotation.eulerAngles + axis * angle);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-9f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
	}

	/// <summary>Kept as Euler angles only.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest collider box along +z whose x, y span holds the ray's origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 p = c.transform.position, s = c.size;
				float front = p.z - s.z / 2;
				if (Math.Abs(ray.origin.x - p.x) >= s.x / 2 || Math.Abs(ray.origin.y - p.y) >= s.y / 2 || front < ray.origin.z) continue;
				if (hit.collider == null || front < hit.point.z)
					hit = new RaycastHit { collider = c, transform = c.transform, point = new Vector3(ray.origin.x, ray.origin.y, front) };
			}
			return hit.collider != null;
		}
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(0.5f, 0.5f, 0.5f);
	}

	public class Collider2D : Component
	{
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class Camera : Component
	{
		public static Camera main { get { GameObject go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(); return go == null ? null : go.GetComponent<Camera>(); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			// The screen point is used as world x and y and the camera's projection is ignored,
			// whereas Unity maps pixels through the camera's view.
			return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		}
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			return screenPosition.x >= pixelInset.x && screenPosition.x < pixelInset.x + pixelInset.width
				&& screenPosition.y >= pixelInset.y && screenPosition.y < pixelInset.y + pixelInset.height;
		}
	}

	/// <summary>No navigation mesh: the agent goes straight to its destination.</summary>
	public class NavMeshAgent : Component
	{
		public bool SetDestination(Vector3 target)
		{
			transform.position = target;
			return true;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }

		/// <summary>Plays the clip on a "One shot audio" object that lasts as long as the clip.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip.length);
		}
	}

	public enum TextureFormat { RGB24 }

	/// <summary>Nothing is drawn, so a screenshot has no pixels to read.</summary>
	public class Texture2D : Object
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>
		/// Gives no bytes, whereas Unity gives the texture encoded as a PNG file.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class WWWForm
	{
		public Dictionary<string, object> fields = new Dictionary<string, object>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddBinaryData(string fieldName, byte[] contents) { fields[fieldName] = contents; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum KeyCode { Mouse0 = 323 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Set by the host; the frame clears the mouse's down and up and the touches at its end.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseDown, mouseUp;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Only Mouse0, read from mouseHeld, can be pressed, and every other key gives false,
		/// whereas Unity reads every key.
		/// </summary>
		public static bool GetKey(KeyCode key) { return key == KeyCode.Mouse0 && mouseHeld; }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 && mouseUp; }
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable numbers, whereas Unity's Screen.width and height are read-only and
		/// report the real window.
		/// </summary>
		public static int width = 1220, height = 686;
		public static bool fullScreen;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Application
	{
		public static string dataPath;
		/// <summary>
		/// The scene is built within this call, whereas Unity's LoadLevel completes on the next
		/// frame.
		/// </summary>
		public static void LoadLevel(string name) { Engine.Load(name); }
	}

	public static class Debug
	{
		public static List<string> logs = new List<string>();
		public static void Log(object message) { logs.Add("" + message); Console.WriteLine(message); }
		/// <summary>
		/// Logs only the type and message, without the stack trace that Unity logs.
		/// </summary>
		public static void LogException(Exception exception) { Log(exception.GetType().Name + ": " + exception.Message); }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A started coroutine; a coroutine that yields it goes on once it has finished.</summary>
	public class Coroutine
	{
		internal bool done;
	}

	public class WaitForEndOfFrame
	{
	}

	public struct LayerMask
	{
		public int value;
	}
}

namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		public string text = "";
		public void Select() { }
	}
}
