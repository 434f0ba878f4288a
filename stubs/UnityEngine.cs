// Stand-in for the Unity engine (UnityEngine): objects, components, time, prefs and scenes by name,
// with only the members the scripts call. Nothing is rendered, simulated or played; the messages
// and the frame loop live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Imitates the Unity types the scripts touch and keeps only their state: each new GameObject
	/// registers in Engine.objects with a Transform as its first component, and SetActive, enabled
	/// and AddComponent report to Engine.Refresh.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }

		public static T FindObjectOfType<T> () where T : Object {
			return (T)(Object)Engine.FindComponent (typeof (T));
		}

		public override string ToString () {
			return name;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			components.Add (new Transform { gameObject = this });
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (active != value) {
				active = value;
				Engine.Refresh (this, true);
			}
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			Engine.Refresh (this, false);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awake, live, started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					Engine.Refresh (gameObject, false);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time });
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Engine.StartCoroutine (this, routine);
		}

		public Coroutine StartCoroutine (string methodName) {
			return Engine.StartCoroutine (this, (IEnumerator)Engine.Call (this, methodName));
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double due;
		internal long frame;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute {
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field not tied to the parent, so moving a parent leaves its children where they
		/// are, unlike Unity, where position is in world space and children follow their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>
		/// A root object is left in place here, unlike Unity, which also reorders root objects.
		/// </summary>
		public void SetSiblingIndex (int index) {
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
				parentTransform.children.Insert (index, this);
			}
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString () {
			return string.Format ("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion LookRotation (Vector3 forward) {
			return LookRotation (forward, Vector3.up);
		}

		// The rotation whose z axis is forward and whose y axis leans to up, from its basis matrix.
		public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (up, f).normalized;
			if (f.magnitude == 0 || r.magnitude == 0) {
				return identity;
			}
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			} else if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			} else if (u.y > f.z) {
				float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			} else {
				float s = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
				return new Quaternion ((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
			}
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (axis, v) * 2;
			return v + t * q.w + Vector3.Cross (axis, t);
		}

		public override string ToString () {
			return string.Format ("({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", x, y, z, w);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live only in memory and are lost when the process ends, unlike Unity, which saves
		/// them.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return prefs.TryGetValue (key, out object value) && value is int i ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0) {
			return prefs.TryGetValue (key, out object value) && value is float f ? f : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		public static void SetFloat (string key, float value) {
			prefs [key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}

		// A host hook: every pref, for the example's show command.
		public static string Listing () {
			return string.Join (", ", prefs.OrderBy (p => p.Key).Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.loadedLevel; } }

		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}

		public static void LoadLevel (string name) {
			int index = Engine.scenes.FindIndex (s => s.name == name);
			if (index < 0) {
				Debug.Log ("Level '" + name + "' couldn't be loaded because it is not in the scene list");
			} else {
				LoadLevel (index);
			}
		}

		/// <summary>
		/// Only records and logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL (string url) {
			Engine.openedURL = url;
			Debug.Log ("OpenURL " + url);
		}

		/// <summary>
		/// Only sets Engine.quit; Unity ends the player.
		/// </summary>
		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Mathf {
		public static int FloorToInt (float f) {
			return (int)Math.Floor (f);
		}

		public static float Clamp (float value, float min, float max) {
			return Math.Min (Math.Max (value, min), max);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Input {
		public static Vector3 acceleration;
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.objects.Where (o => o.tag == "MainCamera" && o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		public float maxDistance = 500;
		public float minDistance = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false once a non-looping
		/// clip ends.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, int> parameters = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) {
			parameters [name] = value;
		}
	}

	public class Animation : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public struct SpriteState {
		public Sprite disabledSprite;
	}

	public class Button : Behaviour {
		public static Button selected;
		public bool interactable = true;
		public SpriteState spriteState;

		/// <summary>
		/// Only stores this button in a static field; Unity hands the selection to its EventSystem.
		/// </summary>
		public void Select () {
			selected = this;
		}
	}
}

namespace UnityEngine.AI {

	public class NavMeshAgent : Behaviour {
		public bool isStopped;

		public void Stop () {
			isStopped = true;
		}

		public void Resume () {
			isStopped = false;
		}
	}
}

namespace UnityEngine.Advertisements {

	// Only here so that the scripts' using directive compiles; the ads come from ConsoliAds.
	public static class Advertisement {
	}
}
