// The host's scenes: each one built in code with the objects and field values a saved scene would
// hold, only what the scripts read. Sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Engine.Load runs one of these builders with waking held off, then wakes every object in creation
/// order, so the order of Obj and Add calls here is the order in which Awake and OnEnable run.
/// </summary>
public static class Scenes {

	/// <summary>What each slider's value-changed event calls, as wired in the scene.</summary>
	public static Dictionary<Slider, Action> sliders = new Dictionary<Slider, Action> ();

	/// <summary>The build's scene list: the main menu stands under both names the scripts load it by.</summary>
	public static List<(string name, Action build)> List ()
	{
		// A scene's position in this list is its index: Begin loads index 0, the splash. "Sample"
		// and "main_menu" both build the same menu.
		return new List<(string name, Action build)> {
			("splash", Splash), ("Sample", Menu), ("main_menu", Menu), ("mode_selection", Modes),
			("level_selection", Levels), ("loading", Gameplay)
		};
	}

	/// <summary>
	/// The object is parented and tagged first, and its active state is set last; a null parent
	/// leaves it at the root.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject obj = new GameObject (name);
		obj.transform.parent = parent == null ? null : parent.transform;
		obj.tag = tag;
		obj.SetActive (active);
		return obj;
	}

	/// <summary>
	/// Makes a new object that carries a single component of type T.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new ()
	{
		return Obj (name, parent, active).AddComponent<T> ();
	}

	static Sprite[] Sprites (string name, int count)
	{
		// Names are numbered from 1, e.g. Sprites ("Pressed", 3) gives Pressed1, Pressed2 and
		// Pressed3.
		return Enumerable.Range (1, count).Select (i => new Sprite { name = name + i }).ToArray ();
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static Text Label (string name, GameObject parent, string text = "")
	{
		Text label = Add<Text> (name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Each button gets an Image whose sprite has the button's name and a disabled sprite named
	/// with "Off" added, e.g. "NextBtnOff".
	/// </summary>
	static GameObject Btn (string name, GameObject parent = null)
	{
		GameObject btn = Obj (name, parent);
		btn.AddComponent<Image> ().sprite = new Sprite { name = name };
		btn.AddComponent<Button> ().spriteState = new SpriteState { disabledSprite = new Sprite { name = name + "Off" } };
		return btn;
	}

	static Slider Slide (string name, GameObject parent, Action onChanged)
	{
		Slider slider = Add<Slider> (name, parent);
		// Registering the same slider again replaces its handler; Host.Set looks the handler up
		// here after changing the value.
		sliders [slider] = onChanged;
		return slider;
	}

	static GameObject MainCamera ()
	{
		// Tagged MainCamera, the tag Unity's Camera.main looks for; its Music source is the one
		// SoundModel.CameraSource gets in the gameplay scene.
		GameObject cam = Obj ("Main Camera", null, true, "MainCamera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ().clip = Clip ("Music");
		return cam;
	}

	static RandomIconsHandling Icons (GameObject panel, string name)
	{
		RandomIconsHandling icons = panel.AddComponent<RandomIconsHandling> ();
		// Makes three buttons under the panel, named after the prefix with 1 to 3 added, each with
		// an Animation; their Images become the icon positions, while five sprites and five links
		// make up the pool.
		icons.icon_positions = Enumerable.Range (1, 3).Select (i => Btn (name + i, panel)).Select (b => {
			b.AddComponent<Animation> ();
			return b.GetComponent<Image> ();
		}).ToArray ();
		icons.maximum_icons = 5;
		icons.icons = Sprites ("GameIcon", 5);
		icons.links = Enumerable.Range (1, 5).Select (i => "https://play.google.com/store/apps/details?id=com.example.game" + i).ToArray ();
		return icons;
	}

	static void Splash ()
	{
		// The first scene holds only a splash object and PluginsInitialization, whose Awake starts
		// the ad SDK once for the whole run.
		Add<Splash2> ("Splash");
		Add<PluginsInitialization> ("Plugins");
	}

	static void Menu ()
	{
		MainCamera ();
		MainMenu menu = Add<MainMenu> ("MainMenu");
		// Panel indexes are 0 home, 1 settings and 2 exit, and the lines below place their parts
		// by these indexes.
		menu.panels = new [] { Obj ("HomePanel"), Obj ("SettingsPanel"), Obj ("ExitPanel") };
		menu.steeringControls = new [] { Btn ("SteeringBtn", menu.panels [1]), Btn ("ButtonsBtn", menu.panels [1]), Btn ("TiltBtn", menu.panels [1]) };
		menu.pressedSprites = Sprites ("Pressed", 3);
		menu.ad = Add<AudioSource> ("ButtonSound");
		menu.ac = Clip ("Click");
		menu.btn = Btn ("RemoveAdsBtn", menu.panels [0]);
		// The handlers are bound to this menu instance, so a "set MusicSlider" command calls the
		// menu's own method.
		menu.musics = Slide ("MusicSlider", menu.panels [1], menu.onMusicVolumeChange);
		menu.sounds = Slide ("SoundSlider", menu.panels [1], menu.onSoundVolumeChange);
		menu.random_icons = Icons (menu.panels [2], "ExitIcon");
	}

	static void Modes ()
	{
		MainCamera ();
		ModeSelection modes = Add<ModeSelection> ("ModeSelection");
		modes.modes = new [] { Btn ("CareerBtn"), Btn ("FreeBtn") };
		// ModeBtn is the Button on the second mode button, FreeBtn, and the locked image is a
		// separate object.
		modes.ModeBtn = modes.modes [1].GetComponent<Button> ();
		modes.ModeImageLocked = Obj ("FreeModeLocked");
		modes.ad = Add<AudioSource> ("ButtonSound");
		modes.ac = Clip ("Click");
	}

	static void Levels ()
	{
		MainCamera ();
		LevelSelection select = Add<LevelSelection> ("LevelSelection");
		select.Levels = Obj ("Levels");
		select.LevelIndex = Obj ("LevelIndex", select.Levels);
		// Named as numbers: the slide animation reads the names.
		select.levelImages = Enumerable.Range (1, 5).Select (i => Btn (i.ToString (), select.LevelIndex)).ToArray ();
		// Each level image gets an inactive child named "Lock" plus its number, e.g. "Lock3".
		foreach (GameObject image in select.levelImages) {
			Obj ("Lock" + image.name, image, false);
		}
		// One Animator per level image, at the same index.
		select.anim = select.levelImages.Select (i => i.AddComponent<Animator> ()).ToArray ();
		select.pressedSprites = Sprites ("LevelSmall", 10);
		select.levelSprites = Sprites ("Level", 10);
		select.leftright = new [] { Btn ("PreviousBtn").GetComponent<Button> (), Btn ("NextBtn").GetComponent<Button> () };
		select.stars = new [] { Obj ("Star1"), Obj ("Star2"), Obj ("Star3") };
		select.TimeText = Label ("BestTime", null);
		select.CurrentText = Label ("CurrentLevel", null);
		select.LockedPanel = Obj ("LockedPanel", null, false);
		select.UnlockLevelBtn = Btn ("UnlockLevelBtn");
		select.UnlockLevelBtn.AddComponent<RewardedVideo> ();
		// The button is inactive when Load wakes the scene, so its RewardedVideo gets no Awake
		// until something activates it.
		select.UnlockLevelBtn.SetActive (false);
		select.ad = Add<AudioSource> ("ButtonSound");
		select.ac = Clip ("Click");
	}

	static void Gameplay ()
	{
		GameObject cam = MainCamera ();
		// CameraController.setDefaultCameraAngle reaches this component through Camera.main and
		// points it at the selected car.
		cam.AddComponent<EVP.VehicleCameraController> ();
		Game game = Add<Game> ("Game");
		// Model, View and Controller are children of the Game object, and each carries its parts
		// as extra components.
		game.model = Add<Model> ("Model", game.gameObject);
		GeneralModel general = game.model.general = game.model.gameObject.AddComponent<GeneralModel> ();
		UIModel ui = game.model.ui = game.model.gameObject.AddComponent<UIModel> ();
		ui.timer = game.model.gameObject.AddComponent<Timer> ();
		SoundModel sounds = game.model.sounds = game.model.gameObject.AddComponent<SoundModel> ();
		game.model.camera = game.model.gameObject.AddComponent<CameraModel> ();
		game.view = Add<View> ("View", game.gameObject);
		PlayerView player = game.view.player = game.view.gameObject.AddComponent<PlayerView> ();
		LevelView level = game.view.level = game.view.gameObject.AddComponent<LevelView> ();
		game.view.mini_map = Add<bl_MiniMap> ("MiniMap");
		// GeneralController first: LevelController.OnEnable reads the level it sets.
		game.controller = Add<Controller> ("Controller", game.gameObject);
		GeneralController controller = game.controller.general = game.controller.gameObject.AddComponent<GeneralController> ();
		game.controller.level = game.controller.gameObject.AddComponent<LevelController> ();
		game.controller.sound = game.controller.gameObject.AddComponent<SoundController> ();
		game.controller.camera = game.controller.gameObject.AddComponent<CameraController> ();
		game.controller.gameObject.AddComponent<PlayerController> ();
		game.controller.gameObject.AddComponent<UIController> ();

		// Two player cars, indexes 0 and 1; player_vehicle, properties and CarsAudioSources all
		// share this index.
		player.player_vehicle = new GameObject [2];
		player.properties = new VehicleProperties [2];
		sounds.CarsAudioSources = new GameObject [2];
		for (int v = 0; v < 2; v++) {
			GameObject car = player.player_vehicle [v] = Obj ("Car" + v, null, true, "PlayerCar");
			car.AddComponent<EVP.VehicleController> ();
			car.AddComponent<EVP.VehicleAudio> ();
			// AnimationControl reads the Rigidbody when the car reaches a stop, and Engine.Hit and
			// Touch pass the other object's Collider, so both components are needed.
			car.AddComponent<Rigidbody> ();
			car.AddComponent<Collider> ();
			car.AddComponent<AnimationControl> ();
			player.properties [v] = new VehicleProperties { BrakeLights = Obj ("Car" + v + "BrakeLights", car, false) };
			sounds.CarsAudioSources [v] = Obj ("Car" + v + "Audio", car);
			Add<AudioSource> ("Car" + v + "Engine", sounds.CarsAudioSources [v]);
			Add<AudioSource> ("Car" + v + "Skid", sounds.CarsAudioSources [v]);
		}

		// Ten levels: every per-level array has length 10 and is indexed by l, while names count
		// from 1, so l = 0 builds "Level1".
		level.AllLevels = new GameObject [10];
		level.level_no = new LevelPoints [10];
		general.level_camera = new Transform [10];
		general.starting_position = new Transform [10];
		general.camera_speed = new float [10];
		general.civilian1 = new GameObject [10];
		general.civilian2 = new GameObject [10];
		general.Message1 = new string [10];
		general.Message2 = new string [10];
		ui.Objective = new string [10];
		for (int l = 0; l < 10; l++) {
			string name = "Level" + (l + 1);
			// All level roots start inactive.
			GameObject root = level.AllLevels [l] = Obj (name, null, false);
			GameObject start = Obj (name + "Start", root);
			// Starts are 100 units apart along x, so l = 2 starts at (200, 0, 0), facing halfway
			// between x and z.
			start.transform.position = new Vector3 (100 * l, 0, 0);
			start.transform.rotation = Quaternion.LookRotation (new Vector3 (1, 0, 1));
			GameObject spot = Obj (name + "CameraSpot", root);
			// The camera spot is 30 up and 60 back in z, so for l = 2 it is at (200, 30, -60).
			spot.transform.position = start.transform.position + new Vector3 (0, 30, -60);
			general.level_camera [l] = spot.transform;
			general.starting_position [l] = start.transform;
			general.camera_speed [l] = 10;
			GameObject[] points = new GameObject [3];
			for (int p = 0; p < points.Length; p++) {
				// Only the first of the three points starts active; on reaching one,
				// AnimationControl deactivates it and asks LevelController for the next. Each
				// point's minimap item starts disabled.
				points [p] = Obj (name + "Point" + (p + 1), root, p == 0, "destination");
				points [p].AddComponent<Collider> ();
				points [p].AddComponent<bl_MiniMapItem> ().enabled = false;
			}
			level.level_no [l] = new LevelPoints { starting_point = start, destination_point = points };
			general.civilian1 [l] = Obj (name + "Passenger1", root, false);
			general.civilian2 [l] = Obj (name + "Passenger2", root, false);
			general.Message1 [l] = "Passenger on board: drive on to the next stop.";
			general.Message2 [l] = "Passenger dropped off: the next one is waiting.";
			ui.Objective [l] = "Level " + (l + 1) + ": drive the route and stop at every passenger stop. Mind the traffic.";
		}
		// Character groups exist only for levels 1, 4 and 7, and all start inactive.
		general.Level1Characters = Obj ("Level1Characters", null, false);
		general.Level4Characters = Obj ("Level4Characters", null, false);
		general.Level7Characters = Obj ("Level7Characters", null, false);

		game.view.Traffic = Obj ("Traffic");
		game.view.Traffic1 = Obj ("Traffic1", game.view.Traffic);
		game.view.Traffic2 = Obj ("Traffic2", game.view.Traffic);
		game.view.Traffic3 = Obj ("Traffic3", game.view.Traffic);
		foreach (GameObject group in new [] { game.view.Traffic1, game.view.Traffic2, game.view.Traffic3 }) {
			// The trafficVehicles tag is one of the two that AnimationControl counts as a crash.
			GameObject car = Obj (group.name + "Car", group, true, "trafficVehicles");
			car.AddComponent<Collider> ();
			car.AddComponent<StopVehicle> ().agent = car.AddComponent<NavMeshAgent> ();
		}
		// The security tag is the other one AnimationControl counts, so hitting the police car
		// also adds to the crash count.
		GameObject police = Obj ("PoliceCar", null, true, "security");
		police.AddComponent<Collider> ();
		HooterLights lights = police.AddComponent<HooterLights> ();
		lights.RedLight = Obj ("RedLight", police);
		lights.BlueLight = Obj ("BlueLight", police);

		GameObject canvas = Obj ("Canvas");
		// Only the level-9 panel starts active, so that its icons wake; panel switching hides it.
		ui.panels = new [] { Obj ("DrivingPanel", canvas, false), Obj ("PausePanel", canvas, false), Obj ("CompletePanel", canvas, false),
			Obj ("FailPanel", canvas, false), Obj ("LastLevelPanel", canvas) };
		ui.GamePlay = Obj ("GamePlay", ui.panels [0]);
		// The steering choices are wheel, buttons and tilt, in the same order as steeringControls
		// below; the "set wheel" command finds this SteeringWheel.
		ui.steers = new [] { Add<SteeringWheel> ("SteeringWheel", ui.GamePlay).gameObject, Obj ("SteerButtons", ui.GamePlay), Obj ("TiltSteer", ui.GamePlay) };
		ui.OriginalBreak = Btn ("BrakeBtn", ui.GamePlay);
		ui.CopyBreak = Btn ("TiltBrakeBtn", ui.GamePlay);
		ui.Gear = Btn ("GearBtn", ui.GamePlay);
		ui.ForwardBack = new [] { new Sprite { name = "Forward" }, new Sprite { name = "Reverse" } };
		// Starts at "0"; AnimationControl writes the crash count here.
		general.hitcounts = Label ("HitCount", ui.panels [0], "0");
		ui.DistanceBar = Obj ("DistanceBar", ui.panels [0], false);
		ui.HintBox = Obj ("HintBox", canvas, false);
		ui.HintBoxText = Label ("HintText", ui.HintBox);
		ui.ObjectiveScreen = Obj ("ObjectiveScreen", canvas, false);
		ui.ObjText = Label ("ObjectiveText", ui.ObjectiveScreen);
		ui.RateUsDialogue = Obj ("RateUsDialogue", canvas, false);
		ui.steeringControls = new [] { Btn ("SteeringBtn", ui.panels [1]), Btn ("ButtonsBtn", ui.panels [1]), Btn ("TiltBtn", ui.panels [1]) };
		ui.pressedSprites = Sprites ("Pressed", 3);
		// These handlers are bound to the SoundController added above, so game.controller.sound
		// must already be set when these lines run.
		ui.musics = Slide ("MusicSlider", ui.panels [1], game.controller.sound.onMusicVolumeChange);
		ui.sounds = Slide ("SoundSlider", ui.panels [1], game.controller.sound.onSoundVolumeChange);
		// LevelCompleteAnimation gets the three stars and then the Next button.
		ui.panels [2].AddComponent<LevelCompleteAnimation> ().Complete = new [] {
			Obj ("CompleteStar1", ui.panels [2]), Obj ("CompleteStar2", ui.panels [2]), Obj ("CompleteStar3", ui.panels [2]), Btn ("NextBtn", ui.panels [2])
		};
		general.WatchVideoThings = Btn ("WatchVideoThings", ui.panels [3]);
		general.WatchVideoThings.AddComponent<RewardedVideo> ();
		controller.random_icons = Icons (ui.panels [4], "LastLevelIcon");
		// It is disabled before the scene wakes, so at load it gets Awake (its panel is active)
		// but no OnEnable until it is enabled.
		controller.random_icons.enabled = false;
		// The callbacks object gets an inactive panel for a video that fails to show.
		Add<RewardedVideoScript> ("AdCallbacks").FailedToShowPanel = Obj ("FailedToShowPanel", canvas, false);

		// This is the camera's AudioSource with the Music clip, made by MainCamera.
		sounds.CameraSource = cam.GetComponent<AudioSource> ();
		sounds.PoliceSource = Add<AudioSource> ("PoliceSound");
		sounds.PanelsSource = Add<AudioSource> ("PanelsSound");
		sounds.LevelsSource = Add<AudioSource> ("LevelsSound");
		sounds.ShutterSource = Add<AudioSource> ("ShutterSound");
		sounds.ButtonSource = Add<AudioSource> ("ButtonSound");
		sounds.ObjectiveScreen = Clip ("ObjectiveScreen");
		sounds.PauseMenu = Clip ("PauseMenu");
		sounds.LevelComplete = Clip ("LevelComplete");
		sounds.LevelFailed = Clip ("LevelFailed");
		sounds.ShutterOpenClose = Clip ("ShutterOpenClose");
		sounds.PoliceSiren = Clip ("PoliceSiren");
		sounds.btnClick = Clip ("Click");
	}
}
