// The host: starts the engine stand-in on scene 0 and takes a player's input as typed commands, one
// a line, from standard input (see the README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads commands from standard input and drives Engine with them; Main keeps reading until the
/// quit flag is set or input ends.
/// </summary>
public static class Host {

	public static void Main ()
	{
		Start ();
		string line;
		// The loop ends when Engine.quit is set, by the quit command or otherwise, or when
		// ReadLine returns null at the end of input.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			// Piped commands never appear on screen, so each one is echoed with a "> " prefix to
			// keep the output readable as a transcript.
			if (Console.IsInputRedirected) {
				Console.WriteLine ("> " + line);
			}
			Do (line);
		}
	}

	public static void Start ()
	{
		Engine.Begin (Scenes.List ());
	}

	/// <summary>Carries out one command; one that cannot be carried out prints why.</summary>
	public static void Do (string line)
	{
		// Empty entries are dropped, so repeated spaces do not shift the arguments, and a blank
		// line gives no words, which the "" case ignores.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length == 0 ? "" : w [0]) {
			case "":
				break;
			case "wait":
				// Not wrapped in Run, because Step already runs each of its frames through Run.
				Engine.Step (Number (w [1]));
				break;
			case "call":
				// Words after the method name are joined back with single spaces into one
				// argument, e.g. "call T M a  b" passes "a b"; with only three words the method
				// takes no argument.
				Engine.Run (() => Call (w [1], w [2], w.Length > 3 ? string.Join (" ", w.Skip (3)) : null));
				break;
			case "set":
				Engine.Run (() => Set (w [1], Number (w [2])));
				break;
			case "touch":
				Engine.Run (() => Engine.Touch (Named (w [1]), Named (w [2])));
				break;
			case "leave":
				Engine.Run (() => Engine.Leave (Named (w [1]), Named (w [2])));
				break;
			case "hit":
				Engine.Run (() => Engine.Hit (Named (w [1]), Named (w [2])));
				break;
			case "show":
				if (w.Length > 1) {
					Show (Named (w [1]));
				} else {
					Show ();
				}
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Console.WriteLine ("unknown command: " + w [0]);
				break;
			}
		} catch (IndexOutOfRangeException) {
			Console.WriteLine ("missing argument: " + line);
		} catch (Exception e) {
			// Reflection wraps a called method's exception in TargetInvocationException, so the
			// inner exception's message is the one printed.
			Console.WriteLine ((e is TargetInvocationException ? e.InnerException : e).Message);
		}
	}

	static float Number (string text)
	{
		// The invariant culture makes "0.5" parse the same on every locale; text that is not a
		// number throws FormatException, which Do reports.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	static GameObject Named (string name)
	{
		// Engine.Find prefers an active object with this name and falls back to an inactive one.
		return Engine.Find (name) ?? throw new Exception ("no object named " + name);
	}

	static void Call (string typeName, string methodName, string argument)
	{
		// Types are matched by simple name only, with the namespace ignored, so
		// "VehicleController" finds EVP.VehicleController and the first match wins.
		Type type = new [] { typeof (Game).Assembly, typeof (Engine).Assembly }.SelectMany (a => a.GetTypes ()).FirstOrDefault (t => t.Name == typeName)
			?? throw new Exception ("no type " + typeName);
		object target = Engine.FindComponent (type) ?? throw new Exception ("no active " + typeName);
		// Methods of any visibility are picked by name and parameter count: none without an
		// argument, one with it.
		MethodInfo method = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == (argument == null ? 0 : 1))
			?? throw new Exception ("no method " + typeName + "." + methodName + (argument == null ? "()" : "(argument)"));
		// The text is converted to the parameter's type, e.g. "2" becomes the int 2 for an int
		// parameter.
		object[] arguments = argument == null ? null : new [] { Convert.ChangeType (argument, method.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) };
		method.Invoke (target, arguments);
	}

	static void Set (string name, float value)
	{
		// Sets the first SteeringWheel in the scene, active or not; First throws when there is
		// none, and Do prints the message.
		if (name == "wheel") {
			Engine.objects.SelectMany (o => o.GetComponents<SteeringWheel> ()).First ().angle = value;
		} else if (name == "tilt") {
			// Replaces only the x part of the accelerometer reading.
			Input.acceleration = new Vector3 (value, Input.acceleration.y, Input.acceleration.z);
		} else {
			// Any other name must be a slider; the action Scenes.Slide registered for it then runs
			// as the value-changed event would, and a slider without an entry makes the lookup
			// throw.
			Slider slider = Named (name).GetComponent<Slider> () ?? throw new Exception (name + " has no Slider");
			slider.value = value;
			Scenes.sliders [slider] ();
		}
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Engine.sceneName + ", timeScale " + Time.timeScale);
		Console.WriteLine ("active: " + string.Join (", ", Engine.objects.Where (o => o.activeInHierarchy).Select (o =>
			o.GetComponent<Text> () == null ? o.name : o.name + " \"" + o.GetComponent<Text> ().text + "\"")));
		Console.WriteLine ("prefs: " + PlayerPrefs.Listing ());
	}

	static void Show (GameObject obj)
	{
		Console.WriteLine (obj.name + (obj.activeInHierarchy ? " (active)" : " (inactive)") + ", tag " + obj.tag);
		foreach (Component c in obj.GetComponents<Component> ()) {
			// Public instance fields, inherited ones included, then public properties declared on
			// the component's own class; indexers are skipped because they cannot be read without
			// arguments.
			var values = c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public).Select (f => f.Name + "=" + Format (f.GetValue (c)))
				.Concat (c.GetType ().GetProperties (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
					.Where (p => p.GetIndexParameters ().Length == 0).Select (p => p.Name + "=" + Format (p.GetValue (c))));
			if (c is Behaviour b) {
				values = values.Prepend ("enabled=" + b.enabled);
			}
			Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", values));
		}
	}

	static string Format (object value)
	{
		if (value == null) {
			return "null";
		} else if (value is Array array) {
			// Arrays show their element type and length, e.g. "Sprite[3]".
			return value.GetType ().GetElementType ().Name + "[" + array.Length + "]";
		} else if (value is float f) {
			// Up to three decimals, so 1.23456f prints "1.235" and 2f prints "2".
			return f.ToString ("0.###", CultureInfo.InvariantCulture);
		} else if (value.GetType ().IsDefined (typeof (SerializableAttribute), false) && value.GetType ().IsClass && !(value is string)) {
			return "{" + string.Join (", ", value.GetType ().GetFields ().Select (x => x.Name + "=" + Format (x.GetValue (value)))) + "}";
		}
		return value.ToString ();
	}
}
