// Stand-in for the ConsoliAds ad SDK: no network and no ads. A rewarded video of a placement that was
// loaded after the SDK was initialized "plays" and completes on the next frame, never inside the call
// that shows it; showing uses the loaded video up.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds {
	static ConsoliAds instance;
	public static event Action onRewardedVideoAdCompletedEvent;
	bool initialized;
	readonly HashSet<int> loadedRewarded = new HashSet<int> ();

	public static ConsoliAds Instance {
		get {
			if (instance == null) {
				instance = new ConsoliAds ();
			}
			return instance;
		}
	}

	public void initialize () {
		initialized = true;
	}

	public void LoadRewarded (int index) {
		if (initialized) {
			loadedRewarded.Add (index);
		}
	}

	public void ShowRewardedVideo (int index) {
		if (initialized && loadedRewarded.Remove (index)) {
			Engine.Later (() => onRewardedVideoAdCompletedEvent?.Invoke ());
		}
	}

	public string RateUsURL () {
		return "https://play.google.com/store/apps/details?id=com.example.driving";
	}

	public string MoreFunURL () {
		return "https://play.google.com/store/apps/developer?id=Example";
	}
}
