/*
 * Plays the game one behavior at a time through the host's text commands and the helpers of Play,
 * then checks active objects, component fields and prefs. The asserts rest on one numbering: a
 * zero-based level index such as selected_level 3 opens objects named Level4 and shows "Level 4",
 * while the Star and Time prefs keep the index, so Star1 belongs to the level shown as "Level 2".
 * Short waits let the engine advance before a check.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/jobs.md, numbered as there.</summary>
public class JobTests : Play {

	[Fact]
	public void Job01_SplashMovesOnAfterTwelveSeconds ()
	{
		// 11.9 and then 0.2 more seconds bracket the twelve seconds the splash lasts, so it must
		// still show just before and be gone just after.
		Do ("wait 11.9");
		Assert.Equal ("splash", Engine.sceneName);
		Do ("wait 0.2");
		Assert.Equal ("Sample", Engine.sceneName);
	}

	[Fact]
	public void Job02_MainMenuPanels ()
	{
		Load ("Sample");
		Do ("call MainMenu BtnEvents Settings");
		Assert.True (Active ("SettingsPanel") && !Active ("HomePanel"));
		Do ("call MainMenu BtnEvents Exit");
		Assert.True (Active ("ExitPanel") && !Active ("SettingsPanel"));
		// The icon is blanked so that finding it filled again proves the exit panel refreshes its
		// icons within about five seconds; after No the same check expects it left empty.
		Get<Image> ("ExitIcon1").sprite = null;
		Do ("wait 5.1");
		Assert.NotNull (Get<Image> ("ExitIcon1").sprite);
		Do ("call MainMenu BtnEvents No");
		Assert.True (Active ("HomePanel") && !Active ("ExitPanel"));
		Get<Image> ("ExitIcon1").sprite = null;
		Do ("wait 5.1");
		Assert.Null (Get<Image> ("ExitIcon1").sprite);
		Do ("call MainMenu BtnEvents Yes");
		Assert.True (Engine.quit);
		Engine.quit = false;
		Do ("call MainMenu BtnEvents Play");
		Assert.Equal ("mode_selection", Engine.sceneName);
	}

	[Fact]
	public void Job03_MenuSettingsAreSavedAndRestored ()
	{
		Load ("Sample");
		// Tilt steering is saved as Steer 2 and the Sounds and Music buttons mute the button sound
		// and the camera's music; loading main_menu then checks that all of it is read back from
		// prefs.
		Do ("call MainMenu BtnEvents Tilt", "call MainMenu BtnEvents Sounds", "call MainMenu BtnEvents Music", "set MusicSlider 0.3", "set SoundSlider 0.7");
		Assert.Equal (2, PlayerPrefs.GetInt ("Steer"));
		Assert.Equal ("Pressed3", Get<Image> ("TiltBtn").sprite.name);
		Assert.Equal ("SteeringBtnOff", Get<Image> ("SteeringBtn").sprite.name);
		Assert.True (Get<AudioSource> ("ButtonSound").mute && Camera.main.GetComponent<AudioSource> ().mute);
		Load ("main_menu");
		Assert.True (Get<AudioSource> ("ButtonSound").mute && Camera.main.GetComponent<AudioSource> ().mute);
		Assert.Equal (0.3f, Get<Slider> ("MusicSlider").value);
		Assert.Equal (0.7f, Get<AudioSource> ("ButtonSound").volume);
		Do ("call MainMenu BtnEvents Sounds");
		Assert.False (Get<AudioSource> ("ButtonSound").mute);
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundSystem"));
	}

	[Fact]
	public void Job04_LinksOut ()
	{
		Load ("Sample");
		Do ("call MainMenu BtnEvents MoreApp");
		Assert.Equal (ConsoliAds.Instance.MoreFunURL (), Engine.openedURL);
		Do ("call MainMenu BtnEvents Game2");
		Assert.Equal ("https://play.google.com/store/apps/details?id=com.example.game.two", Engine.openedURL);
		Do ("call MainMenu BtnEvents Exit", "call RandomIconsHandling GameLinks Game3");
		// The third exit icon's link has to match whichever sprite the icon shows, so the end of
		// the address is built from that sprite's name past its first eight characters.
		Assert.EndsWith ("game" + Get<Image> ("ExitIcon3").sprite.name.Substring (8), Engine.openedURL);
		Drive (1);
		Do ("call GeneralController btnEvents RateUs");
		Assert.Equal (ConsoliAds.Instance.RateUsURL (), Engine.openedURL);
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
	}

	[Fact]
	public void Job05_ModeSelection ()
	{
		Load ("mode_selection");
		// With no prefs free mode is locked; a Level pref of 9 unlocks it, and opening the scene
		// then also stores Mode 1.
		Assert.True (Active ("FreeModeLocked"));
		Assert.False (Get<Button> ("FreeBtn").interactable);
		PlayerPrefs.SetInt ("Level", 9);
		Load ("mode_selection");
		Assert.Equal (1, PlayerPrefs.GetInt ("Mode"));
		Assert.True (Get<Button> ("FreeBtn").interactable);
		Do ("call ModeSelection FreeMode", "call ModeSelection Select");
		Assert.Equal ("loading", Engine.sceneName);
		Load ("mode_selection");
		Do ("call ModeSelection CareerMode", "call ModeSelection Select");
		Assert.Equal ("level_selection", Engine.sceneName);
		Load ("mode_selection");
		Do ("call ModeSelection Back");
		Assert.Equal ("main_menu", Engine.sceneName);
	}

	[Fact]
	public void Job06_LevelCarousel ()
	{
		// Pref key 1 is the second level, so after one Next the carousel shows "Level 2" with 125
		// s as 02:05, and two stars leave Star1 hidden and Star2 and Star3 shown.
		PlayerPrefs.SetInt ("Star1", 2);
		PlayerPrefs.SetInt ("Time1", 125);
		Load ("level_selection");
		Assert.Equal ("Level 1", Get<Text> ("CurrentLevel").text);
		Do ("call LevelSelection Next");
		Assert.Equal ("Level 2", Get<Text> ("CurrentLevel").text);
		Assert.True (Active ("Lock3"));
		Assert.Equal ("02:05", Get<Text> ("BestTime").text);
		Assert.False (Active ("Star1"));
		Assert.True (Active ("Star2") && Active ("Star3"));
		// Right after a move the Next and unlock buttons stay off; they return after about a
		// second.
		Assert.False (Get<Button> ("NextBtn").interactable || Active ("UnlockLevelBtn"));
		Do ("wait 1.02");
		Assert.True (Get<Button> ("NextBtn").interactable && Active ("UnlockLevelBtn"));
	}

	[Fact]
	public void Job07_LevelChoice ()
	{
		PlayerPrefs.SetInt ("Level", 2);
		Load ("level_selection");
		// With Level 2 the carousel opens on index 2, so Next reaches the locked index 3, while
		// Previous reaches index 1, which loads.
		Do ("call LevelSelection Next", "call LevelSelection Select");
		Assert.True (Active ("LockedPanel"));
		Do ("call LevelSelection Ok");
		Assert.False (Active ("LockedPanel"));
		Do ("call LevelSelection Back");
		Assert.Equal ("mode_selection", Engine.sceneName);
		Load ("level_selection");
		Do ("call LevelSelection Previous", "call LevelSelection Select");
		Assert.Equal ("loading", Engine.sceneName);
		Assert.Equal (1, LevelSelection.selected_level);
	}

	[Fact]
	public void Job08_CareerLevelStart ()
	{
		// Index 3 loads the Level4 objects and start point, Car1 when no CurrentCar pref is set,
		// and Traffic1 but not Traffic3.
		LevelSelection.selected_level = 3;
		Load ("loading");
		Assert.True (Active ("Level4") && !Active ("Level1"));
		Assert.True (Active ("Car1") && !Active ("Car0"));
		Assert.True (Active ("Traffic") && !Active ("Traffic3") && Active ("Traffic1"));
		Assert.Equal (Obj ("Level4Start").transform.position, Obj ("Car1").transform.position);
		// Time is frozen while the objective shows, so the five-second wait changes nothing until
		// Ok.
		Assert.Equal (0, Time.timeScale);
		Assert.StartsWith ("Level 4:", Get<Text> ("ObjectiveText").text);
		Do ("wait 5");
		Assert.False (Active ("Level4Characters"));
		// After Ok the characters come in after about 4 s and play for about 3.5 s more before the
		// game starts; Drive's eight seconds cover these 7.6.
		Do ("call GeneralController btnEvents Ok", "wait 4.1");
		Assert.True (Active ("Level4Characters"));
		Assert.False (game.model.general.isGameStart);
		Do ("wait 3.5");
		Assert.False (Active ("Level4Characters"));
		Assert.True (Get<AudioSource> ("PoliceSound").isPlaying);
		Assert.True (Active ("DrivingPanel") && !Active ("LastLevelPanel") && !Active ("ObjectiveScreen"));
		Assert.True (game.model.general.isGameStart);
		Assert.Equal (Obj ("Car1").transform, Camera.main.GetComponent<EVP.VehicleCameraController> ().target);
		Assert.Equal (EVP.VehicleCameraController.Mode.SmoothFollow, Camera.main.GetComponent<EVP.VehicleCameraController> ().mode);
	}

	[Fact]
	public void Job09_FreeModeStartsAtOnce ()
	{
		ModeSelection.mode = 1;
		Load ("loading");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("DrivingPanel") && !Active ("ObjectiveScreen"));
		Assert.True (game.model.general.isGameStart);
	}

	[Fact]
	public void Job10_DrivingControls ()
	{
		Drive (1);
		EVP.VehicleController vc = Get<EVP.VehicleController> ("Car1");
		Do ("call PlayerController goForward");
		// After changeGear the same forward button gives -1 and the gear sprite reads Reverse.
		Assert.Equal (1, vc.throttleInput);
		Do ("call PlayerController changeGear", "call PlayerController goForward", "call PlayerController Brake 1",
			"call PlayerController HandBrake 1", "call PlayerController EnableLights");
		Assert.Equal ("Reverse", Get<Image> ("GearBtn").sprite.name);
		Assert.Equal (-1, vc.throttleInput);
		Assert.True (vc.brakeInput == 1 && vc.handbrakeInput == 1 && Active ("Car1BrakeLights"));
		// The wheel is read on a later step: 100 of its 200-degree maximum gives 100 / 200 = 0.5
		// steer.
		Do ("set wheel 100", "wait 0.02");
		Assert.Equal (0.5f, vc.steerInput);
		// In tilt mode the tilt value, here -0.3, becomes the steer input as it is, and the tilt
		// brake button replaces the normal one.
		Do ("call GeneralController btnEvents Tilt", "set tilt -0.3", "wait 0.02");
		Assert.Equal (-0.3f, vc.steerInput);
		Assert.True (Active ("TiltBrakeBtn") && !Active ("BrakeBtn"));
	}

	[Fact]
	public void Job11_PassengerRouteWithTheOtherCar ()
	{
		// CurrentCar 0 chooses Car0, and index 2 is shown as Level3, so its points are
		// Level3Point1 to 3.
		PlayerPrefs.SetInt ("CurrentCar", 0);
		Drive (2);
		EVP.VehicleController vc = Get<EVP.VehicleController> ("Car0");
		Do ("touch Level3Point1 Car0");
		// At a pickup point the car is held kinematic and braked for about 2 s while the passenger
		// plays, then released with hint Message1 [2] for index 2.
		Assert.True (Get<Rigidbody> ("Car0").isKinematic && vc.brakeInput == 1);
		Assert.True (Active ("Level3Passenger1") && !Active ("GamePlay") && !Active ("Level3Point1") && Active ("Level3Point2"));
		Do ("wait 2");
		Assert.False (Get<Rigidbody> ("Car0").isKinematic || vc.brakeInput != 0 || vc.handbrakeInput != 0);
		Assert.True (Active ("GamePlay") && !Active ("Level3Passenger1") && Active ("HintBox"));
		Assert.Equal (game.model.general.Message1 [2], Get<Text> ("HintText").text);
		Do ("wait 5", "touch Level3Point2 Car0");
		Assert.True (Active ("Level3Passenger2") && !Active ("HintBox"));
		Do ("wait 2");
		Assert.True (vc.handbrakeInput == 0 && !Active ("Level3Passenger2"));
		Do ("touch Level3Point3 Car0");
		Assert.True (Active ("CompletePanel"));
	}

	[Fact]
	public void Job12_LevelComplete ()
	{
		PlayerPrefs.SetInt ("Level", 2);
		Drive (2);
		// Level 2 is the highest unlocked, so completing index 2 raises it to 3; ten seconds of
		// play earns three stars, and Time2 stores the clock's whole seconds.
		Do ("wait 10", "call GeneralController LevelComplete");
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Star2"));
		Assert.Equal (Mathf.FloorToInt (game.model.ui.timer.timeStart), PlayerPrefs.GetInt ("Time2"));
		Assert.True (Active ("CompletePanel") && Active ("RateUsDialogue"));
		Assert.Equal ("LevelComplete", Get<AudioSource> ("LevelsSound").clip.name);
		Assert.False (Get<AudioSource> ("PoliceSound").isPlaying || Get<AudioSource> ("Main Camera").isPlaying);
		Assert.False (Get<AudioSource> ("Car1Engine").enabled);
	}

	[Fact]
	public void Job13_CrashOut ()
	{
		Drive (1);
		// Police and traffic hits count alike, and the third fails the level.
		Do ("hit Car1 PoliceCar", "hit Car1 Traffic2Car");
		Assert.Equal ("2", Get<Text> ("HitCount").text);
		Assert.False (Active ("FailPanel"));
		Do ("hit Car1 Traffic2Car");
		Assert.True (Active ("FailPanel") && !Active ("DrivingPanel"));
		Assert.Equal ("LevelFailed", Get<AudioSource> ("LevelsSound").clip.name);
	}

	[Fact]
	public void Job14_RewardedVideoRevivesAndUnlocks ()
	{
		Drive (1);
		Do ("hit Car1 PoliceCar", "hit Car1 PoliceCar", "hit Car1 PoliceCar", "call RewardedVideo showRewardedVideo");
		Assert.True (Active ("FailPanel"));
		Do ("wait 0.02");
		Assert.True (Active ("DrivingPanel") && !Active ("WatchVideoThings"));
		Assert.Equal (0, Get<AnimationControl> ("Car1").numberofCollissions);
		Assert.Equal ("0", Get<Text> ("HitCount").text);
		Load ("level_selection");
		// On the carousel the same video button unlocks the level shown: Level goes from 0 to 1
		// while the view stays on "Level 2".
		Do ("call LevelSelection Next", "wait 1.02", "call RewardedVideo showRewardedVideo", "wait 0.04");
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("Level 2", Get<Text> ("CurrentLevel").text);
		Assert.False (Active ("Lock3"));
	}

	[Fact]
	public void Job15_PauseAndPanels ()
	{
		// Drive 3 plays Level4; Pause freezes time, plays the panel sound and silences the siren,
		// and Resume undoes all three.
		Drive (3);
		Do ("call GeneralController btnEvents Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Active ("PausePanel") && Get<AudioSource> ("PanelsSound").isPlaying && !Get<AudioSource> ("PoliceSound").isPlaying);
		Do ("call GeneralController btnEvents Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("DrivingPanel") && !Get<AudioSource> ("PanelsSound").isPlaying && Get<AudioSource> ("PoliceSound").isPlaying);
		Do ("call GeneralController btnEvents Pause", "call GeneralController btnEvents Restart");
		Assert.True (Time.timeScale == 0 && Active ("Level4") && Active ("ObjectiveScreen"));
		Do ("call GeneralController btnEvents Next");
		Assert.True (Active ("Level5") && !Active ("Level4"));
		Do ("call GeneralController btnEvents Home");
		Assert.Equal ("main_menu", Engine.sceneName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Job16_InGameSound ()
	{
		// SoundSystem 1 starts with in-game sounds muted.
		PlayerPrefs.SetInt ("SoundSystem", 1);
		Drive (1);
		Assert.True (Get<AudioSource> ("LevelsSound").mute && Get<AudioSource> ("Car1Skid").mute);
		Assert.Equal (0.5f, Get<AudioSource> ("Car1Engine").volume);
		Do ("set SoundSlider 0.4", "set MusicSlider 0.2");
		Assert.Equal (0.4f, Get<AudioSource> ("PoliceSound").volume);
		// The sound slider also sets the engine's maxDistance and the impact sounds' maxSpeed,
		// which fall to mute and 0 at slider 0.
		Assert.Equal (200, Get<AudioSource> ("Car1Engine").maxDistance);
		Assert.Equal (10, Get<EVP.VehicleAudio> ("Car1").impacts.maxSpeed);
		Assert.Equal (0.2f, Get<AudioSource> ("Main Camera").volume);
		Assert.Equal (0.2f, Get<AudioSource> ("PanelsSound").volume);
		Do ("set SoundSlider 0");
		Assert.True (Get<AudioSource> ("Car1Engine").mute);
		Assert.Equal (0, Get<EVP.VehicleAudio> ("Car1").impacts.maxSpeed);
		Do ("call GeneralController btnEvents Restart", "wait 0.02");
		Assert.Equal (0.2f, Get<Slider> ("MusicSlider").value);
		Assert.Equal (0, Get<AudioSource> ("ButtonSound").volume);
	}

	[Fact]
	public void Job17_ChangeCar ()
	{
		Drive (1);
		// The first change needs Ok and the fly-in before Car0 drives; changing back to Car1 takes
		// effect after a short wait.
		Do ("call GeneralController changePlayerCar", "call GeneralController btnEvents Ok", "wait 8");
		Assert.True (Active ("Car0") && !Active ("Car1"));
		Assert.Equal (Get<EVP.VehicleController> ("Car0"), game.model.general.vc);
		Do ("call GeneralController changePlayerCar", "wait 0.02");
		Assert.True (Active ("Car1") && !Active ("Car0"));
	}

	[Fact]
	public void Job18_ResetCar ()
	{
		Drive (1);
		Transform car = Obj ("Car1").transform;
		// The car is turned to face +x lying on its side, its up along +z; the reset must keep the
		// heading and stand it upright.
		car.rotation = Quaternion.LookRotation (new Vector3 (1, 0, 0), new Vector3 (0, 0, 1));
		Do ("call UIController changedThePositions");
		Vector3 up = car.rotation * Vector3.up, forward = car.rotation * new Vector3 (0, 0, 1);
		Assert.True (up.y > 0.999f && forward.x > 0.999f);
	}

	[Fact]
	public void Job19_LevelClockAndMedals ()
	{
		Drive (1);
		Timer timer = game.model.ui.timer;
		float start = timer.timeStart;
		Do ("wait 10");
		// Ten seconds of play move the clock by 10 ± 0.1 and keep three medals; ten paused seconds
		// do not move it.
		Assert.InRange (timer.timeStart - start, 9.9f, 10.1f);
		Assert.Equal (3, timer.currentMedals);
		start = timer.timeStart;
		Do ("call GeneralController btnEvents Pause", "wait 10", "call GeneralController btnEvents Resume");
		Assert.Equal (start, timer.timeStart);
		// Reaching threeMedalsTime drops to two medals and twoMedalsTime to one, stored as one
		// star; after completion the clock stays still.
		timer.timeStart = timer.threeMedalsTime;
		Do ("wait 0.1");
		Assert.Equal (2, timer.currentMedals);
		timer.timeStart = timer.twoMedalsTime;
		Do ("wait 0.1", "call GeneralController LevelComplete");
		start = timer.timeStart;
		Do ("wait 1");
		Assert.Equal (start, timer.timeStart);
		Assert.Equal (1, PlayerPrefs.GetInt ("Star1"));
		Assert.Equal (Mathf.FloorToInt (start), PlayerPrefs.GetInt ("Time1"));
	}

	[Fact]
	public void Job20_TrafficStopsForCars ()
	{
		Drive (1);
		NavMeshAgent agent = Get<NavMeshAgent> ("Traffic2Car");
		// A traffic car stops while any car is in its trigger: leaving Car1 restarts it at once,
		// but shortly after it stops again because PoliceCar is still there.
		Do ("touch Traffic2Car Car1", "touch Traffic2Car PoliceCar");
		Assert.True (agent.isStopped);
		Do ("leave Traffic2Car Car1");
		Assert.False (agent.isStopped);
		Do ("wait 0.02");
		Assert.True (agent.isStopped);
		Do ("leave Traffic2Car PoliceCar", "wait 0.1");
		Assert.False (agent.isStopped);
	}

	[Fact]
	public void Job21_BlinkingLightsAndReveal ()
	{
		ModeSelection.mode = 1;
		Load ("loading");
		Assert.True (Active ("BlueLight") && !Active ("RedLight"));
		Do ("wait 0.2");
		Assert.True (Active ("RedLight") && !Active ("BlueLight"));
		Do ("wait 0.2");
		Assert.True (Active ("BlueLight") && !Active ("RedLight"));
		// The complete panel reveals in steps: the first star after about 0.1 s, NextBtn by about
		// 0.7 s, and the first star off again 0.1 s later.
		Do ("call GeneralController activatingPanels 2", "wait 0.02");
		Assert.False (Active ("CompleteStar1") || Active ("NextBtn"));
		Do ("wait 0.1");
		Assert.True (Active ("CompleteStar1") && !Active ("CompleteStar2"));
		Do ("wait 0.6");
		Assert.True (Active ("NextBtn"));
		Do ("wait 0.1");
		Assert.False (Active ("CompleteStar1"));
	}

	[Fact]
	public void Job22_AdCallbacks ()
	{
		Drive (1);
		// The ad callbacks are called directly, and a completed video revives the failed level as
		// the button does.
		Do ("call RewardedVideoScript RewardedVideoFailedToShow");
		Assert.True (Active ("FailedToShowPanel"));
		Do ("call RewardedVideoScript CrossBtn");
		Assert.False (Active ("FailedToShowPanel"));
		Do ("hit Car1 PoliceCar", "hit Car1 PoliceCar", "hit Car1 PoliceCar", "call RewardedVideoScript RewardedVideoCompleted");
		Assert.True (Active ("DrivingPanel") && !Active ("FailPanel"));
		Assert.Equal (0, Get<AnimationControl> ("Car1").numberofCollissions);
	}
}
