// Stand-in for the Unity engine (UnityEngine, Unity 4 API): only the members the game calls.
// Not the engine: a plain object tree with the lifecycle messages, a frame loop that the host
// steps (Host), coroutines, Invoke, SendMessage, scene loading through a hook the host sets,
// PlayerPrefs in memory, input set by the host and a box hit test for taps. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's side that the host program drives: scene building, frames, input and the log.
	/// </summary>
	public static class Host
	{
		public class Timer
		{
			public float due;
			public GameObject owner;
			public Action action;
			public bool cancelled;
		}

		/// <summary>Every object of the scene, active or not.</summary>
		public static List<GameObject> objects = new List<GameObject>();
		static List<Timer> timers = new List<Timer>();
		internal static string pendingLevel;
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static Vector3? tap;

		/// <summary>Builds the named scene's objects; set by the host program.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Every Debug line, in order.</summary>
		public static List<string> Log = new List<string>();
		public static event Action<string> Logged;
		public static float FrameTime = 1f / 30f;

		public static void Write(string line)
		{
			Log.Add(line);
			if(Logged != null)
				Logged(line);
		}

		/// <summary>Runs the action after delay seconds of frames, unless the owner is destroyed first.</summary>
		public static Timer Schedule(float delay, GameObject owner, Action action)
		{
			Timer t = new Timer { due = Time.time + delay, owner = owner, action = action };
			timers.Add(t);
			return t;
		}

		/// <summary>Destroys the scene and builds the named one at once.</summary>
		public static void LoadScene(string name)
		{
			foreach(GameObject go in objects.ToList())
				if(go.transform.parent == null)
					go.Destroy();
			objects.Clear();
			Application.loadedLevelName = name;
			if(SceneBuilder != null && name != null)
				SceneBuilder(name);
		}

		/// <summary>One frame: Start, Update, coroutines, timers, then a requested scene load.</summary>
		public static void Step()
		{
			// Both advance by FrameTime regardless of Time.timeScale, so a timeScale of zero
			// pauses nothing here; Unity scales deltaTime and time by it.
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			foreach(MonoBehaviour b in Behaviours())
				b.RunStart();
			foreach(MonoBehaviour b in Behaviours())
				if(!b.destroyed && b.isActiveAndEnabled)
					b.Call("Update");
			foreach(MonoBehaviour b in Behaviours())
				b.StepCoroutines();
			foreach(Timer t in timers.Where(t => t.due <= Time.time + 0.0001f).ToList())
			{
				timers.Remove(t);
				if(!t.cancelled && (t.owner == null || !t.owner.destroyed))
					t.action();
			}
			keysUp.Clear();
			tap = null;
			if(pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		public static void Run(float seconds)
		{
			for(float t = 0; t < seconds - 0.0001f; t += FrameTime)
				Step();
		}

		/// <summary>The key goes up during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keysUp.Add(key);
		}

		/// <summary>A touch begins at this screen point during the next frame.</summary>
		public static void Tap(float x, float y)
		{
			tap = new Vector3(x, y, 0);
		}

		/// <summary>Clears the scene, timers, prefs, clock and log.</summary>
		public static void Reset()
		{
			LoadScene(null);
			timers.Clear();
			Social.SignOut();
			Application.loadedLevelName = "";
			pendingLevel = null;
			PlayerPrefs.DeleteAll();
			Log.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static T FindObjectOfType<T>() where T : Component
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Host.objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		internal bool destroyed { get { return gameObject == null || gameObject.destroyed; } }
		internal virtual void Awaken() { }
		internal virtual void Enabled(bool on) { }

		/// <summary>Calls a parameterless method of that name, of any access, if the class has one.</summary>
		internal bool Call(string method)
		{
			MethodInfo m = null;
			for(Type t = GetType(); t != null && m == null; t = t.BaseType)
				m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if(m == null)
				return false;
			object result = m.Invoke(this, null);
			if(result is IEnumerator && this is MonoBehaviour)
				((MonoBehaviour)this).StartCoroutine((IEnumerator)result);
			return true;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if(isEnabled == value)
					return;
				isEnabled = value;
				if(gameObject != null && gameObject.activeInHierarchy)
					Enabled(value);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		bool awoken, started;
		List<IEnumerator> routines = new List<IEnumerator>();
		Dictionary<IEnumerator, Func<bool>> waits = new Dictionary<IEnumerator, Func<bool>>();

		internal override void Awaken()
		{
			if(awoken)
				return;
			awoken = true;
			Call("Awake");
		}

		internal override void Enabled(bool on)
		{
			if(on)
				Call("OnEnable");
			else
			{
				Call("OnDisable");
				if(!gameObject.activeInHierarchy)
					StopAllCoroutines();
			}
		}

		internal void RunStart()
		{
			if(started || destroyed || !isActiveAndEnabled)
				return;
			started = true;
			Call("Start");
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			Host.Schedule(time, gameObject, () => Call(methodName));
		}

		public void StartCoroutine(string methodName)
		{
			Call(methodName);
		}

		/// <summary>Runs to the first yield now, as Unity does; the rest runs on later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			routines.Add(routine);
			Advance(routine);
		}

		public void StopAllCoroutines()
		{
			routines.Clear();
			waits.Clear();
		}

		internal void StepCoroutines()
		{
			foreach(IEnumerator r in routines.ToList())
			{
				if(destroyed || !gameObject.activeInHierarchy)
					return;
				Func<bool> ready;
				if(waits.TryGetValue(r, out ready) && !ready())
					continue;
				Advance(r);
			}
		}

		void Advance(IEnumerator r)
		{
			waits.Remove(r);
			if(!r.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			// Any other yield resumes in the next frame.
			WaitForSeconds w = r.Current as WaitForSeconds;
			float due = Time.time + (w != null ? w.seconds : Host.FrameTime / 2);
			waits[r] = () => Time.time + 0.0001f >= due;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if(activeInHierarchy)
			{
				c.Awaken();
				if(!(c is Behaviour) || ((Behaviour)(Component)c).enabled)
					c.Enabled(true);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T own = GetComponent<T>();
			if(own != null)
				return own;
			foreach(Transform child in transform.children)
			{
				T c = child.gameObject.GetComponentInChildren<T>();
				if(c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>() where T : Component
		{
			for(Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if(c != null)
					return c;
			}
			return null;
		}

		/// <summary>Calls the method on every component that has it; with no receiver it logs an error.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach(Component c in components.ToList())
				received |= c.Call(methodName);
			if(!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SetActive(bool value)
		{
			if(active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if(was != activeInHierarchy)
				Propagate(activeInHierarchy);
		}

		void Propagate(bool on)
		{
			foreach(Component c in components.ToList())
			{
				if(on)
					c.Awaken();
				if(!(c is Behaviour) || ((Behaviour)c).enabled)
					c.Enabled(on);
			}
			foreach(Transform child in transform.children.ToList())
				if(child.gameObject.activeSelf)
					child.gameObject.Propagate(on);
		}

		internal void Destroy()
		{
			if(destroyed)
				return;
			if(activeInHierarchy)
				Propagate(false);
			destroyed = true;
			foreach(Transform child in transform.children.ToList())
				child.gameObject.Destroy();
			Host.objects.Remove(this);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null)
					value.children.Add(this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Vector3 position
		{
			// Only local positions are summed; Unity also applies each parent's rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			// Here the angles are simply added to the stored Euler angles; Unity rotates by
			// composing quaternions in local space.
			localRotation.eulerAngles = localRotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			// isPlaying stays true until Stop is called, since no clip really plays; in Unity it
			// turns false when the clip ends.
			isPlaying = true;
			Debug.Log("[Audio] play " + name);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Empty here, so no animation state changes; Unity's Animator sets the trigger parameter.
		/// </summary>
		public void SetTrigger(string name)
		{
		}
	}

	public class ParticleEmitter : Component
	{
	}

	/// <summary>An orthographic camera: a screen point is the world point of the same x and y.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// The ray gets no direction; Unity maps the point through the camera's position and
			// projection and sets a direction.
			return new Ray { origin = position };
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Hits the nearest enabled collider whose object's box (position ± localScale/2) holds the point.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			// Only x and y against the box are tested and rotation is ignored; Unity tests each
			// collider's real shape along the ray.
			foreach(Collider c in Object.FindObjectsOfType<Collider>().OrderBy(c => c.transform.position.z))
			{
				Vector3 p = c.transform.position, s = c.transform.localScale;
				if(c.enabled && Math.Abs(ray.origin.x - p.x) <= s.x / 2 && Math.Abs(ray.origin.y - p.y) <= s.y / 2)
				{
					hitInfo.collider = c;
					return true;
				}
			}
			return false;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Mathf
	{
		public static float Ceil(float f)
		{
			return (float)Math.Ceiling(f);
		}

		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so max is never returned; Unity's float Range can return
			// max.
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Write("" + message);
		}

		public static void LogError(object message)
		{
			Host.Write("ERROR: " + message);
		}
	}

	/// <summary>A key-value store kept for the whole run.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are held only in memory and vanish when the process ends; Unity saves PlayerPrefs
		/// to disk.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return key != null && values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum RuntimePlatform
	{
		OSXEditor, WindowsEditor, IPhonePlayer, Android
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		/// <summary>
		/// Fixed at Android in this stub; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Debug.Log("[Scene] load " + name);
			Host.pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			// Only logs; Unity opens the URL in the device's browser.
			Debug.Log("[Application] open " + url);
		}

		public static void Quit()
		{
			// Only logs, and the program keeps running; Unity closes the player, except in the
			// editor.
			Debug.Log("[Application] quit");
		}
	}

	public enum KeyCode
	{
		Escape, Menu
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.tap != null; }
		/// <summary>
		/// With no tap this frame the position is zero; Unity keeps reporting the pointer's last
		/// position.
		/// </summary>
		public static Vector3 mousePosition { get { return Host.tap ?? Vector3.zero; } }
		public static int touchCount { get { return Host.tap == null ? 0 : 1; } }

		public static Touch GetTouch(int index)
		{
			// The index is ignored: it returns this frame's single tap, always in the Began phase.
			return new Touch { phase = TouchPhase.Began, position = new Vector2(Host.tap.Value.x, Host.tap.Value.y) };
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForFixedUpdate
	{
	}
}
