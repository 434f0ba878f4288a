/*
 * Loads a rewarded video when enabled, if the ad plugin is initialized, and listens for the
 * plugin's completion event until disabled. The shared isRewarded flag, cleared when a video is
 * shown, makes GiveReward grant at most one reward per showing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RewardedVideo : GameElements {

	public int index;
	 

	void OnEnable()
	{
		if (PluginsInitialization.isPluginInitialized) {
			ConsoliAds.Instance.LoadRewarded (index);
		}
		// The event is static, so this subscription must be removed in OnDisable.
		ConsoliAds.onRewardedVideoAdCompletedEvent+= GiveReward;
	}

	public void showRewardedVideo()
	{
		if (PluginsInitialization.isPluginInitialized) {
				ConsoliAds.Instance.ShowRewardedVideo (index);
				// The flag is cleared after the show request, so the next completion event counts
				// as a new reward.
				PluginsInitialization.isRewarded = false;
		}
	}


	public  void GiveReward()
	{
		if(!PluginsInitialization.isRewarded)
		{
			PluginsInitialization.isRewarded=true;
			RewardedVideoCompleted();
		}
	}

	/// <summary>
	/// Rewarded the video completed.
	/// </summary>
	public void RewardedVideoCompleted()
	{
		// On game over, the reward revives the player by zeroing the collision count and hit
		// display. Otherwise it raises the saved level by one and reloads the current scene.
		if (LevelSelection.isGameOvers) {
			game.model.general.WatchVideoThings.SetActive (false);
			game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<AnimationControl> ().numberofCollissions = 0;
			game.model.general.hitcounts.text = "" + 0;
			game.controller.general.activatingPanels (0);
		} else {
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			Application.LoadLevel (Application.loadedLevel);
		}

	}


	void OnDisable()
	{
			// Without this, the static event would keep calling GiveReward on a disabled object.
			ConsoliAds.onRewardedVideoAdCompletedEvent -= GiveReward;

	}



}
