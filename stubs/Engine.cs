// Stand-in for the Unity engine's player loop: the scene list, scene loading, the messages found by
// reflection (Awake, OnEnable, Start, Update, OnDisable, triggers, collisions), Invoke, coroutines and
// scaled time, stepped at a fixed frame. Its public members are the hooks a host (the example, the
// tests) drives it with; the scripts never call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float frameTime = 0.02f;
		public static List<(string name, Action build)> scenes = new List<(string name, Action build)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static int loadedLevel = -1;
		public static string openedURL;
		public static bool quit;
		internal static int pendingLevel = -1;
		internal static double time;
		internal static List<Invocation> invokes = new List<Invocation> ();
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<(GameObject trigger, GameObject other)> contacts = new List<(GameObject, GameObject)> ();
		static List<Action> nextFrame = new List<Action> ();
		static long frame;
		static bool building;

		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		public static string sceneName { get { return loadedLevel < 0 ? "" : scenes [loadedLevel].name; } }

		/// <summary>Starts a run: engine state back to new, then scene 0 loaded.</summary>
		public static void Begin (List<(string name, Action build)> sceneList) {
			scenes = sceneList;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			time = 0;
			frame = 0;
			quit = false;
			openedURL = null;
			nextFrame.Clear ();
			Load (0);
		}

		/// <summary>Drops the old scene's objects, builds the new ones, then wakes them in creation order.</summary>
		public static void Load (int index) {
			pendingLevel = -1;
			foreach (GameObject obj in objects.ToArray ()) {
				foreach (Component c in obj.components.ToArray ()) {
					if (c.live) {
						c.live = false;
						Send (c, "OnDisable");
					}
				}
			}
			objects.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			contacts.Clear ();
			loadedLevel = index;
			building = true;
			try {
				scenes [index].build ();
			} finally {
				building = false;
			}
			foreach (GameObject obj in objects.ToArray ()) {
				Refresh (obj, false);
			}
		}

		/// <summary>Runs what a player's tap or the host does within a frame; a load it asks for follows.</summary>
		public static void Run (Action action) {
			try {
				action ();
			} finally {
				if (pendingLevel >= 0 && !quit) {
					Load (pendingLevel);
				}
			}
		}

		/// <summary>Runs frames of frameTime real seconds each for the given seconds.</summary>
		public static void Step (float seconds) {
			for (int n = (int)Math.Round (seconds / frameTime); n > 0 && !quit; n--) {
				Run (Frame);
			}
		}

		/// <summary>Runs the action at the start of the next frame.</summary>
		public static void Later (Action action) {
			nextFrame.Add (action);
		}

		public static GameObject Find (string name) {
			return objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy) ?? objects.FirstOrDefault (o => o.name == name);
		}

		public static void Touch (GameObject trigger, GameObject other) {
			contacts.Add ((trigger, other));
			Contact ("OnTriggerEnter", trigger, other);
		}

		public static void Leave (GameObject trigger, GameObject other) {
			contacts.Remove ((trigger, other));
			Contact ("OnTriggerExit", trigger, other);
		}

		public static void Hit (GameObject a, GameObject b) {
			SendAll (a, "OnCollisionEnter", new Collision { gameObject = b, collider = b.GetComponent<Collider> () });
			SendAll (b, "OnCollisionEnter", new Collision { gameObject = a, collider = a.GetComponent<Collider> () });
		}

		static void Contact (string message, GameObject trigger, GameObject other) {
			SendAll (trigger, message, other.GetComponent<Collider> ());
			SendAll (other, message, trigger.GetComponent<Collider> ());
		}

		static void SendAll (GameObject obj, string message, object argument) {
			if (obj.activeInHierarchy) {
				foreach (Component c in obj.components.ToArray ()) {
					Send (c, message, argument);
				}
			}
		}

		static void Frame () {
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			List<Action> due = nextFrame;
			nextFrame = new List<Action> ();
			foreach (Action action in due) {
				action ();
			}
			Component[] all = objects.SelectMany (o => o.components).ToArray ();
			foreach (Component c in all) {
				if (c.live && !c.started) {
					c.started = true;
					Send (c, "Start");
				}
			}
			foreach (var contact in contacts.ToArray ()) {
				if (contact.trigger.activeInHierarchy && contact.other.activeInHierarchy) {
					Contact ("OnTriggerStay", contact.trigger, contact.other);
				}
			}
			foreach (Component c in all) {
				if (c.live && c.started) {
					Send (c, "Update");
				}
			}
			Invocation next;
			while ((next = invokes.Where (i => i.due <= time + 1e-6).OrderBy (i => i.due).FirstOrDefault ()) != null) {
				invokes.Remove (next);
				Call (next.owner, next.method);
			}
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (coroutines.Contains (co) && co.frame < frame && co.due <= time + 1e-6) {
					Advance (co);
				}
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (co);
			Advance (co);
			return co;
		}

		static void Advance (Coroutine co) {
			co.frame = frame;
			if (!co.routine.MoveNext ()) {
				coroutines.Remove (co);
			} else if (co.routine.Current is WaitForSeconds wait) {
				co.due = time + wait.seconds;
			}
		}

		/// <summary>
		/// Brings the object's components (and with them its children's, when the active state
		/// changed) in line with it: Awake the first time it is active, OnEnable and OnDisable as
		/// the component goes live or not; going inactive stops its coroutines.
		/// </summary>
		internal static void Refresh (GameObject obj, bool withChildren) {
			if (building) {
				return;
			}
			foreach (Component c in obj.components.ToArray ()) {
				bool active = obj.activeInHierarchy;
				if (active && !c.awake) {
					c.awake = true;
					Send (c, "Awake");
				}
				bool live = obj.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
				if (live != c.live) {
					c.live = live;
					Send (c, live ? "OnEnable" : "OnDisable");
				}
			}
			if (!obj.activeInHierarchy) {
				coroutines.RemoveAll (co => co.owner.gameObject == obj);
			}
			if (withChildren) {
				for (int i = 0; i < obj.transform.childCount; i++) {
					Refresh (obj.transform.GetChild (i).gameObject, true);
				}
			}
		}

		/// <summary>The first component of the type on an active object of the loaded scene.</summary>
		public static Component FindComponent (Type type) {
			foreach (GameObject obj in objects) {
				if (obj.activeInHierarchy) {
					foreach (Component c in obj.components) {
						if (type.IsInstanceOfType (c)) {
							return c;
						}
					}
				}
			}
			return null;
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		static MethodInfo Method (Type type, string name) {
			if (!methods.TryGetValue ((type, name), out MethodInfo method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType) {
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				}
				methods [(type, name)] = method;
			}
			return method;
		}

		static void Send (Component c, string message, object argument = null) {
			MethodInfo method = Method (c.GetType (), message);
			if (method != null && c is MonoBehaviour) {
				Invoke (c, method, argument);
			}
		}

		internal static object Call (MonoBehaviour owner, string name) {
			MethodInfo method = Method (owner.GetType (), name);
			if (method == null) {
				Debug.Log ("Trying to Invoke method: " + owner.GetType ().Name + "." + name + " couldn't be called.");
				return null;
			}
			return Invoke (owner, method, null);
		}

		static object Invoke (Component c, MethodInfo method, object argument) {
			// As in Unity, a script's exception is logged and the frame goes on.
			try {
				return method.Invoke (c, method.GetParameters ().Length == 1 ? new [] { argument } : null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
				return null;
			}
		}
	}
}
