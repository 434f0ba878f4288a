using UnityEngine;

/// <summary>
/// In the first scene: starts the ad plug-in once for the whole run.
/// </summary>
public class PluginsInitialization : MonoBehaviour {

	public static bool isPluginInitialized;
	public static bool isRewarded;

	void Awake ()
	{
		ConsoliAds.Instance.initialize ();
		isPluginInitialized = true;
	}
}
