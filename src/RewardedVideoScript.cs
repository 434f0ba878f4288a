/*
 * Receives rewarded-video outcomes through a static instance. Load and failure callbacks track
 * isVideoLoaded. Completion applies the same revive-or-advance reward as RewardedVideo. A failure
 * to show opens FailedToShowPanel, which CrossBtn closes.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class RewardedVideoScript : GameElements {

	private bool isVideoLoaded;
	public GameObject FailedToShowPanel;

	[HideInInspector]
	public static RewardedVideoScript instance;

	void Awake()
	{
		// Each Awake overwrites this, so the last object to awaken is the one reachable through
		// instance.
		instance = this;
	}

	void Start () {
	}

	void Update () {
	}

	public void RewardedVideoLoaded()
	{
		isVideoLoaded = true;
	}
	
	public void RewardedVideoCompleted()
	{
		if (LevelSelection.isGameOvers) {
			game.model.general.WatchVideoThings.SetActive (false);
			game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<AnimationControl> ().numberofCollissions = 0;
			game.model.general.hitcounts.text = "" + 0;
			game.controller.general.activatingPanels (0);
		} else {
			// If "Level" was never saved, GetInt returns 0, so the stored level becomes 1.
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			Application.LoadLevel (Application.loadedLevel);
		}
	}
	
	public void RewardedVideoFailed()
	{
		isVideoLoaded = false;
	}
	
	public void RewardedVideoFailedToShow()
	{
		FailedToShowPanel.SetActive(true);
	}
	
	public void ShowRewardedVideo()
	{
	}

	public void CrossBtn()
	{
		FailedToShowPanel.SetActive(false);
	}
}
