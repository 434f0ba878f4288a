using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is global, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the example from scene 0, with no prefs and the scripts' static
/// fields cleared, and plays it through the example's own commands.
/// </summary>
public abstract class Play {

	protected Play ()
	{
		PlayerPrefs.DeleteAll ();
		Input.acceleration = Vector3.zero;
		ClearStatics ();
		Host.Start ();
	}

	protected static void ClearStatics ()
	{
		foreach (var field in typeof (Game).Assembly.GetTypes ().Append (typeof (ConsoliAds))
			.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
			field.SetValue (null, field.FieldType.IsValueType ? System.Activator.CreateInstance (field.FieldType) : null);
		}
	}

	protected static void Do (params string[] lines)
	{
		foreach (string line in lines) {
			Host.Do (line);
		}
	}

	protected static void Load (string scene)
	{
		Engine.Run (() => Application.LoadLevel (scene));
		Do ("wait 0.02");
	}

	/// <summary>Career level as the level selection leaves it, through the objective and the fly-in.</summary>
	protected static void Drive (int level)
	{
		LevelSelection.selected_level = level;
		Load ("loading");
		Do ("call GeneralController btnEvents Ok", "wait 8");
	}

	protected static GameObject Obj (string name)
	{
		return Engine.Find (name);
	}

	protected static bool Active (string name)
	{
		return Engine.Find (name).activeInHierarchy;
	}

	protected static T Get<T> (string name)
	{
		return Engine.Find (name).GetComponent<T> ();
	}

	protected static Game game { get { return Object.FindObjectOfType<Game> (); } }
}
