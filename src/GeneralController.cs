/*
 * Drives the match flow of one scene. It reads the chosen level, vehicle and mode, and in mode 0
 * runs an intro: the objective screen freezes time, then the camera flies toward the level's start
 * point before driving is handed to the player. In mode 1 play starts at once. After that it
 * switches the UI panels, plays and stops sounds, handles the UI buttons, and saves medals, best
 * times and level unlocks to PlayerPrefs. Other code tells it when a level is won or lost. Panel
 * indices are shared across methods: 0 during play, 1 on pause, 2 when a level is won, 3 when it
 * is lost, and 4 after level 9.
 */
using UnityEngine;

public class GeneralController : GameElements
{
	public RandomIconsHandling random_icons;
	private GameObject cam; 
	private GameObject campos;
	private Transform spotPosition;
	private bool isReached;
	private int mode;
	
	private void OnEnable ()
	{
		// OnEnable runs before Start, so the level, vehicle and mode are in the model before Start
		// and the other controllers' Start methods read them.
		game.model.general.selectedLevel = LevelSelection.selected_level;
		game.model.general.selectedVehicle = PlayerPrefs.GetInt ("CurrentCar", 1);
		mode = ModeSelection.mode;
		game.model.general.isGameStart = false;
		// In mode 0, timeScale stays at 0 until the "Ok" button sets it back to 1. Scaled time
		// drives the Invoke timers set in Start and the camera move in Update, so the intro waits
		// until the player closes the objective screen.
		if (mode == 0) {
			StartObjective ();
		}
	}
	private void StartObjective ()
	{
		Time.timeScale = 0;
		game.model.ui.ObjectiveScreen.SetActive (true);
		game.model.ui.ObjText.text = game.model.ui.Objective [game.model.general.selectedLevel];
	}

	// Use this for initialization
	void Start ()
	{
		PlayerPrefs.SetInt ("FirstCycle", 1);
		isLevelPass = false;
		// The vehicle must be activated before play begins. selectCurrentVehicleController and the
		// minimap later index the same player_vehicle entry with selectedVehicle.
		activateTheSelectedVehicle ();
		SetPlayerMiniMapIcon ();
		
		game.controller.sound.SetVolumeOfSounds ();
		game.controller.sound.SetVolumeOfMusic ();

		// A stored value of 1 means muted. A key that was never set reads as 0, so sound and music
		// play by default.
		if (PlayerPrefs.GetInt ("SoundSystem") == 1) {
			game.controller.sound.MuteAllSources ();
		}
		
		if (PlayerPrefs.GetInt ("MusicSystem") == 1) {
			Camera.main.GetComponent<AudioSource> ().mute = true;
			game.controller.sound.MutePanelsSound ();
		}
		
		

		// Reapplies the saved control scheme, so the steering UI matches the stored choice on
		// every scene load.
		SteerControlsSet (PlayerPrefs.GetInt ("Steer"));

		if (mode == 0) {
			cam = Camera.main.gameObject;
			// The camera starts at the level's camera spot, and its controller is turned off so
			// that this script can move it by hand.
			campos = game.model.general.starting_position [game.model.general.selectedLevel].gameObject;
			
			spotPosition = game.model.general.level_camera [game.model.general.selectedLevel];
			
			cam.transform.position = spotPosition.transform.position;
			cam.transform.rotation = spotPosition.transform.rotation;
		
			Camera.main.GetComponent<EVP.VehicleCameraController> ().enabled = false;
		
			cam.transform.Translate (Vector3.forward * Time.deltaTime);
		
			// The timers use scaled time, so they count from the moment "Ok" unfreezes the game.
			// The camera waits 1.5 s, moves for about 2.5 s, and StartGame runs at 4 s.
			Invoke ("StartGame", 4.0f);
			Invoke ("StartingMovingCamera", 1.5f);
		} else if (mode == 1) {
			// Mode 1 skips the intro: it takes control of the vehicle, sets the camera and shows
			// panel 0 right away.
			selectCurrentVehicleController ();
			game.controller.camera.setDefaultCameraAngle ();
			activatingPanels (0);
		}
	}
	
	private void StartingMovingCamera ()
	{
		isReached = true;
	}


	
	// Update is called once per frame
	void Update ()
	{
		// While isReached is set, the camera turns toward the start position each frame and moves
		// forward at that level's camera_speed. StartGame clears the flag to end the move.
		if (isReached) {
			cam.transform.LookAt (campos.transform);
			cam.transform.Translate (Vector3.forward * Time.deltaTime
		* game.model.general.camera_speed [game.model.general.selectedLevel]);
		}
	}
	
	private void StartGame ()
	{
		isReached = false;

		// Levels 0, 3 and 6 show a group of characters and a distance bar, then hand over control
		// after a delay (3.5, 3.5 and 4.0 s). Every other level hands over control at once.
		if (game.model.general.selectedLevel == 0) {

			game.model.general.Level1Characters.SetActive (true);
			Invoke ("ProtocolLevelBreak", 3.5f);
			game.model.ui.DistanceBar.SetActive (true);
		} else if (game.model.general.selectedLevel == 3) {

			game.model.general.Level4Characters.SetActive (true);
			Invoke ("ProtocolLevelBreak", 3.5f);
			game.model.ui.DistanceBar.SetActive (true);
		} else if (game.model.general.selectedLevel == 6) {

			game.model.general.Level7Characters.SetActive (true);
			Invoke ("ProtocolLevelBreak", 4.0f);
			game.model.ui.DistanceBar.SetActive (true);
		} else {
			ProtocolLevelBreak ();
		}
	}

	/// <summary>
	/// Keeps the higher medal count for a level. For example, stored 2 and current 3 saves 3, while
	/// stored 3 and current 2 leaves 3.
	/// </summary>
	private void SetMedals (int lvl_no, int current_medal)
	{
		if (current_medal >= PlayerPrefs.GetInt ("Star" + lvl_no)) {
			PlayerPrefs.SetInt ("Star" + lvl_no, current_medal);
		}
	}

	private void SetBestTime (int lvl_no, int currentTime)
	{
		// A stored 0 means no record yet, so the first time is always saved. After that a lower or
		// equal time replaces it: stored 42 and current 38 saves 38.
		if (PlayerPrefs.GetInt ("Time" + lvl_no) == 0) {
			PlayerPrefs.SetInt ("Time" + lvl_no, currentTime);
		} else if (currentTime <= PlayerPrefs.GetInt ("Time" + lvl_no)) {
			PlayerPrefs.SetInt ("Time" + lvl_no, currentTime);
		}
	}


	
	/// <summary>
	/// Ends the intro. It hides all three character groups whatever the level, restarts the police
	/// siren on levels 0, 3 and 6, turns the camera controller back on in SmoothFollow mode, sets
	/// vc and isGameStart, and shows panel 0.
	/// </summary>
	private void ProtocolLevelBreak ()
	{
		game.model.general.Level1Characters.SetActive (false);
		game.model.general.Level4Characters.SetActive (false);
		game.model.general.Level7Characters.SetActive (false);

		if (game.model.general.selectedLevel == 0 || game.model.general.selectedLevel == 3 || game.model.general.selectedLevel == 6) {
			game.controller.sound.PlayPoliceSiren ();
		}

		Camera.main.GetComponent<EVP.VehicleCameraController> ().enabled = true;
		selectCurrentVehicleController ();
		
		Camera.main.GetComponent<EVP.VehicleCameraController> ().mode = EVP.VehicleCameraController.Mode.SmoothFollow;
		game.controller.camera.setDefaultCameraAngle ();
		activatingPanels (0);
	}

	//Player Mini map Icon

	private void SetPlayerMiniMapIcon ()
	{
		game.view.mini_map.m_Target = game.view.player.player_vehicle [game.model.general.selectedVehicle];
	}
	
	//action directed by the buttons
	public void changePlayerCar ()
	{
		
		// Switches between the only two vehicle indices, 0 and 1: 0 becomes 1, and 1 becomes 2,
		// which wraps to 0. The scene is reloaded so that OnEnable reads the saved "CurrentCar"
		// again.
		game.model.general.selectedVehicle++;
		if (game.model.general.selectedVehicle > 1) {
			game.model.general.selectedVehicle = 0;
		}
		PlayerPrefs.SetInt ("CurrentCar", game.model.general.selectedVehicle);
		Application.LoadLevel (Application.loadedLevel);
	}

	//car selection for different levels
	private void activateTheSelectedVehicle ()
	{
		
		for (int i = 0; i < game.view.player.player_vehicle.Length; i++) {
			if (i == game.model.general.selectedVehicle) {
				game.view.player.player_vehicle [i].SetActive (true);
			} else {
				game.view.player.player_vehicle [i].SetActive (false);
			}
		}
	}

	private void selectCurrentVehicleController ()
	{
		// vc is set to the selected vehicle's VehicleController. Setting isGameStart is what lets
		// PlayerController.Update start writing steering input to it.
		game.model.general.vc = game.view.player.player_vehicle [game.model.general.selectedVehicle].GetComponent<EVP.VehicleController> ();
		game.model.general.isGameStart = true;
	}


	public void activatingPanels (int val)
	{
		// Exactly one panel is active after this call. An index outside the array hides every
		// panel.
		for (int i = 0; i < game.model.ui.panels.Length; i++) {
			if (i == val) {
				game.model.ui.panels [i].SetActive (true);
			} else {
				game.model.ui.panels [i].SetActive (false);
			}
		}
	}

	private bool isLevelPass;

	public void LevelComplete ()
	{
		// Setting isLevelPass first stops a later GameOver call from replacing the win screen.
		isLevelPass = true;
		game.model.ui.timer.isComplete = false;
		LikeItDialogue ();

		// Level 9 has its own end panel (4) and starts the random icons. Other levels unlock the
		// next one and show panel 2.
		if (game.model.general.selectedLevel == 9) {
			activatingPanels (4);
			random_icons.enabled = true;
			random_icons.StartUpdateIcon ();
		} else {
			// The unlock happens only when the level just cleared is the highest one unlocked.
			// With "Level" at 4, clearing level 4 stores 5, and replaying level 2 changes nothing.
			if (PlayerPrefs.GetInt ("Level") == game.model.general.selectedLevel) {
				PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			}
			activatingPanels (2);
		}
		int currentStars = game.model.ui.timer.currentMedals;
		// Medals and the elapsed time come from the timer. The time is floored to whole seconds
		// before SetBestTime compares it.
		int currentTime = Mathf.FloorToInt (game.model.ui.timer.timeStart);
		SetMedals (game.model.general.selectedLevel, currentStars);
		SetBestTime (game.model.general.selectedLevel, currentTime);
		Debug.Log ("LevelComplete");
		game.controller.sound.PlayLevelCompleteSound ();

		game.controller.sound.StopCameraSound ();
		game.controller.sound.StopCarsSounds ();
		game.controller.sound.StopPoliceSiren ();
		game.controller.sound.StopShutterSound ();

	}

	public void GameOver ()
	{
		// The isLevelPass guard makes the loss handling run at most once, and not at all after a
		// win. Setting the flag at the end blocks repeated calls.
		if (!isLevelPass) {
			LevelSelection.isGameOvers = true;
			activatingPanels (3);
			game.controller.sound.PlayLevelFailSound ();

			game.controller.sound.StopCameraSound ();
			game.controller.sound.StopCarsSounds ();
			game.controller.sound.StopPoliceSiren ();
			isLevelPass = true;
		}
	}
	
	//Button Events
	public void btnEvents (string name)
	{
		game.controller.sound.buttonClick ();
		// Pause freezes scaled time and stops the driving sounds. The siren is stopped only on the
		// levels that play it.
		if (name == "Pause") {
			Time.timeScale = 0;
			activatingPanels (1);
			game.controller.sound.PlayPanelsSound ();

			game.controller.sound.StopCameraSound ();
			game.controller.sound.StopCarsSounds ();
			game.controller.sound.StopShutterSound ();
			if (game.model.general.selectedLevel == 0 || game.model.general.selectedLevel == 3 || game.model.general.selectedLevel == 6) {
				game.controller.sound.StopPoliceSiren ();
			}

		} else if (name == "Ok") {
			// Closing the objective screen restores timeScale, which lets the Invoke timers set in
			// Start run.
			game.model.ui.ObjectiveScreen.SetActive (false);
			Time.timeScale = 1;
			game.controller.sound.StopPanelsSound ();

			game.controller.sound.PlayCameraSound ();
			game.controller.sound.PlayCarsSounds ();
		} else if (name == "Resume") {
			Time.timeScale = 1;
			activatingPanels (0);
			game.controller.sound.StopPanelsSound ();

			game.controller.sound.PlayCameraSound ();
			game.controller.sound.PlayCarsSounds ();
			if (game.model.general.selectedLevel == 0 || game.model.general.selectedLevel == 3 || game.model.general.selectedLevel == 6) {
				game.controller.sound.PlayPoliceSiren ();
			}

		} else if (name == "Next") {
			// Moves to the next level by raising the static selection and reloading the scene.
			// OnEnable picks up the new value.
			LevelSelection.selected_level += 1;
			Application.LoadLevel (Application.loadedLevel);
		} else if (name == "Restart") {
			// Restart and Home must reset timeScale, because pausing may have left it at 0 when
			// the scene changes.
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevel);
		} else if (name == "Home") {
			Time.timeScale = 1;
			Application.LoadLevel ("main_menu");
		} else if (name == "RateUs") {
			Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
			PlayerPrefs.SetInt ("RateUs", 1);
		} else if (name == "Game1") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game1");
		} else if (name == "Game2") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game2");
		} else if (name == "Game3") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game3");
		} else if (name == "Dismiss") {
			game.model.ui.RateUsDialogue.SetActive (false);
		} else if (name == "LikeIt") {
			// Saving "RateUs" as 1 stops LikeItDialogue from showing the rating prompt again.
			PlayerPrefs.SetInt ("RateUs", 1);
			game.model.ui.RateUsDialogue.SetActive (false);
			Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
		} else if (name == "Tilt") {
			// Scheme indices: 0 is the steering wheel, 1 is buttons, 2 is tilt.
			SteerControlsSet (2);
		} else if (name == "Steering") {
			SteerControlsSet (0);
		} else if (name == "Buttons") {
			SteerControlsSet (1);
		}
	}
	
	
	//controls selection

	public void SteerControlsSet (int val)
	{
		// The choice is saved before the loop and read back inside it, so the highlighted control
		// and the stored "Steer" value always match. The loop runs over steeringControls.Length,
		// so steers and pressedSprites need at least that many entries.
		PlayerPrefs.SetInt ("Steer", val);
		
		for (int i = 0; i < game.model.ui.steeringControls.Length; i++) {
			if (i == PlayerPrefs.GetInt ("Steer")) {
				game.model.ui.steers [i].SetActive (true);
				game.model.ui.steeringControls [i].GetComponent<UnityEngine.UI.Image> ().sprite = game.model.ui.pressedSprites [i];
				// Tilt mode swaps OriginalBreak for CopyBreak. The other schemes show
				// OriginalBreak.
				if (val == 2) {
					game.model.ui.OriginalBreak.SetActive (false);
					game.model.ui.CopyBreak.SetActive (true);
				} else {
					game.model.ui.OriginalBreak.SetActive (true);
					game.model.ui.CopyBreak.SetActive (false);
				}
			} else {
				game.model.ui.steers [i].SetActive (false);
				// Each scheme that is not chosen shows its Button's disabled sprite, so only the
				// chosen one looks pressed.
				game.model.ui.steeringControls [i].GetComponent<UnityEngine.UI.Image> ().sprite = game.model.ui.steeringControls [i].GetComponent<UnityEngine.UI.Button> ().spriteState.disabledSprite;
			}
		}
	}

	public void LikeItDialogue ()
	{
		// The rating prompt appears only after levels 2 and 6, and only if the player has not
		// rated yet. On any other level it is hidden.
		if (game.model.general.selectedLevel == 2) {
			if (PlayerPrefs.GetInt ("RateUs") == 0) {
				game.model.ui.RateUsDialogue.SetActive (true);
			}
		} else if (game.model.general.selectedLevel == 6) {
			if (PlayerPrefs.GetInt ("RateUs") == 0) {
				game.model.ui.RateUsDialogue.SetActive (true);
			}
		} else {
			game.model.ui.RateUsDialogue.SetActive (false);
		}
	}
}
