/*
 * Sets up the chosen level in mode 0: it activates that level's object, puts the selected vehicle
 * on the level's starting point, sets which traffic groups are active, and turns on minimap items
 * for every destination. The level is activated in OnEnable, before any Start runs.
 * ActivateNextDestinationPoint moves through the destinations and alternates between a pickup stop
 * and a drop-off stop, driven by the shared isPickup flag. When the list runs out it calls
 * GeneralController.LevelComplete.
 */
using UnityEngine;

public class LevelController : GameElements {

	/// <summary>
	/// Index of the destination currently in play. Start resets it to 0.
	/// </summary>
	int currentDestination;

	void OnEnable()
	{
		if (ModeSelection.mode == 0) {
			ActivateTheSelectedLevel ();
		}
	}

	// Use this for initialization
	void Start () {
		if (ModeSelection.mode == 0) {
			currentDestination = 0;
			SetTheActiveLevelStartingPosition ();
			TrafficManagement ();
			enableAllDestinationOfCurrentLevel ();
			game.model.general.isPickup = false;
		}
	}

	void TrafficManagement()
	{
		// Level 0 has no traffic. Levels 1 to 7 turn on the main traffic object and turn off one
		// subgroup each. Levels 8 and above keep every subgroup active.
		if (game.model.general.selectedLevel == 0) {
			game.view.Traffic.SetActive (false);

		} else {
			game.view.Traffic.SetActive (true);
			if (game.model.general.selectedLevel == 1) {
				game.view.Traffic1.SetActive (false);
			} else if (game.model.general.selectedLevel == 2) {
				game.view.Traffic2.SetActive (false);
			} else if (game.model.general.selectedLevel == 3) {
				game.view.Traffic3.SetActive (false);
			}else if (game.model.general.selectedLevel == 4) {
				game.view.Traffic1.SetActive (false);
			}else if (game.model.general.selectedLevel == 5) {
				game.view.Traffic3.SetActive (false);
			}else if(game.model.general.selectedLevel == 6)
			{
				game.view.Traffic1.SetActive (false);
			}else if(game.model.general.selectedLevel == 7)
			{
				game.view.Traffic3.SetActive (false);
			}
		}
	}
	public void ActivateTheSelectedLevel()
	{
		for (int i = 0; i < game.view.level.AllLevels.Length; i++) {
			if (i == game.model.general.selectedLevel) {
				game.view.level.AllLevels[i].SetActive (true);
			}else{
				game.view.level.AllLevels[i].SetActive (false);
			}
		}
	}

	public void SetTheActiveLevelStartingPosition()
	{
		// Copies both position and rotation from the level's starting point, so the vehicle also
		// faces the right way.
		game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<Transform> ().position = game.view.level.level_no [game.model.general.selectedLevel].starting_point.GetComponent<Transform> ().position;
		game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<Transform> ().rotation = game.view.level.level_no [game.model.general.selectedLevel].starting_point.GetComponent<Transform> ().rotation;
	}
	public void ActivateNextDestinationPoint()
	{
		// With three destinations: the first call sets the index to 1, takes the pickup stop and
		// shows destination 1. The second sets it to 2 and takes the drop-off stop. The third sets
		// it to 3, which is at least the length 3, so the level is complete.
		currentDestination++;
		if(currentDestination >= game.view.level.level_no[game.model.general.selectedLevel].destination_point.Length)
		{
			game.controller.general.LevelComplete();
		} else {
			// isPickup starts false in Start, and each wait handler flips it, so pickup and
			// drop-off stops alternate.
			if (!game.model.general.isPickup) {
				Passenger1Stop ();
			} else {
				Passenger2Stop ();
			}
			game.view.level.level_no [game.model.general.selectedLevel].destination_point [currentDestination].SetActive (true);
		}
	}

	private void Passenger1Stop()
	{
		// During a stop the gameplay UI is hidden and that level's civilian is shown. After 2 s of
		// scaled time the matching wait handler undoes this.
		game.model.ui.GamePlay.SetActive(false);
		game.model.general.civilian1[game.model.general.selectedLevel].SetActive (true);
		Invoke ("waitForPassenger1", 2f);
	}
	private void Passenger2Stop()
	{
		game.model.ui.GamePlay.SetActive(false);
		game.model.general.civilian2[game.model.general.selectedLevel].SetActive (true);
		Invoke ("waitForPassenger2", 2f);
	}
	void waitForPassenger1()
	{
		game.model.ui.GamePlay.SetActive(true);
		// This lets the vehicle move again by clearing its kinematic flag and zeroing both brake
		// inputs.
		game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<Rigidbody>().isKinematic = false;
		game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().brakeInput = 0;
		game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().handbrakeInput = 0;
		game.model.general.civilian1[game.model.general.selectedLevel].SetActive (false);

		// Shows that level's message for 5 s. Setting isPickup to true makes the next stop a
		// drop-off.
		game.model.ui.HintBoxText.text = game.model.general.Message1 [game.model.general.selectedLevel];
		game.model.ui.HintBox.SetActive (true);
		Invoke ("HideHintBox", 5f);
		game.model.general.isPickup = true;
	}
	void waitForPassenger2()
	{
		game.model.ui.GamePlay.SetActive(true);
		game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<Rigidbody>().isKinematic = false;
		game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().brakeInput = 0;
		game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleController>().handbrakeInput = 0;
		game.model.general.civilian2[game.model.general.selectedLevel].SetActive (false);

		// Same as the pickup case but uses Message2. Setting isPickup back to false makes the next
		// stop a pickup.
		game.model.ui.HintBoxText.text = game.model.general.Message2 [game.model.general.selectedLevel];
		game.model.ui.HintBox.SetActive (true);
		Invoke ("HideHintBox", 5f);
		game.model.general.isPickup = false;
	}

	void HideHintBox ()
	{
		game.model.ui.HintBox.SetActive (false);
	}

	public void enableAllDestinationOfCurrentLevel(){

		for (int i = 0; i < game.view.level.level_no[game.model.general.selectedLevel].destination_point.Length; i++) {

			game.view.level.level_no[game.model.general.selectedLevel].destination_point[i].GetComponent<bl_MiniMapItem>().enabled = true;
		
		
		}
	
	}
	// Update is called once per frame
	void Update () {
	
	}
}
