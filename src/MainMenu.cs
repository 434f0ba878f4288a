/*
 * Runs the main menu. On start it restores the saved music and effect volumes into the camera's
 * audio source, the click source and the sliders, then applies the saved mute toggles. Every
 * button is routed through BtnEvents by name. Panels are mutually exclusive: 0 is shown on start,
 * 1 for Settings and 2 for Exit, and the Exit panel's rotating game icons are started and stopped
 * through RandomIconsHandling. All choices persist in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject[] panels;
	public GameObject[] steeringControls;
	public AudioSource ad;
	public AudioClip ac;
	public Sprite[] pressedSprites;
	public GameObject btn;
	public Slider musics;
	public Slider sounds;
	public static float musicVolume;
	public static float soundVolume;
	public RandomIconsHandling random_icons;

	void Start () {
		SoundVolumeSetting ();
		// Unset keys read as 0, so before any slider change the source and its slider both start
		// at half volume.
		if(PlayerPrefs.GetInt("StartMusicVolume")==0)
		{
			Camera.main.GetComponent<AudioSource> ().volume = 0.5f;
			musics.value = 0.5f;
		}
		if(PlayerPrefs.GetInt("StartSoundVolume")==0)
		{
			ad.volume = 0.5f;
			sounds.value = 0.5f;
		}
			activatingPanels(0);
		if(PlayerPrefs.GetInt("SoundSystem")==1)
		{
			ad.mute = true;
		}
		if(PlayerPrefs.GetInt("MusicSystem")==1)
		{
			Camera.main.GetComponent<AudioSource> ().mute = true;
		}
	}

	void Update(){
		// Checked every frame, so the button hides as soon as the flag is saved during the
		// session.
		if (PlayerPrefs.GetInt("RemoveAds")==1) {
			btn.SetActive (false);
		}
	}
	/// <summary>
	/// Activates only the panel at val and deactivates every other.
	/// </summary>
	void activatingPanels(int val){

		for (int i = 0; i < panels.Length; i++){
			if(i == val){
				panels [i].SetActive (true);
			}
			else{
				panels [i].SetActive (false);
			}
		}
	}
	public void onMusicVolumeChange(){
		// Marks the volume as user-set so that later Start calls load MusicVolume instead of the
		// 0.5 default.
		PlayerPrefs.SetInt("StartMusicVolume",1);
		Camera.main.GetComponent<AudioSource>().volume = musics.value;
		PlayerPrefs.SetFloat("MusicVolume",musics.value);
	}
	public void onSoundVolumeChange(){
		PlayerPrefs.SetInt("StartSoundVolume",1);
		ad.volume = sounds.value;
		PlayerPrefs.SetFloat("SoundVolume",sounds.value);
	}
	void SoundVolumeSetting()
	{
		if(PlayerPrefs.GetInt("StartMusicVolume")==1)
		{
			Camera.main.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat("MusicVolume");
			musics.value = PlayerPrefs.GetFloat("MusicVolume");
		}
		if(PlayerPrefs.GetInt("StartSoundVolume")==1)
		{
			ad.volume = PlayerPrefs.GetFloat("SoundVolume");
			sounds.value = PlayerPrefs.GetFloat("SoundVolume");
		}
	}
	/// <summary>
	/// Dispatches on the button's string argument; a name that matches no branch only plays the
	/// click.
	/// </summary>
	public void BtnEvents(string name){
		
		ad.PlayOneShot (ac);
		
		if(name == "Play"){
			Application.LoadLevel("mode_selection");
			
		}
		else if(name == "RateUs"){
			Application.OpenURL (ConsoliAds.Instance.RateUsURL ());			
		}
		else if(name == "MoreApp"){
			Application.OpenURL (ConsoliAds.Instance.MoreFunURL ());
		}
		else if(name == "Game1"){
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game.one");
		}
		else if(name == "Game2"){
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game.two");
		}
		else if(name == "Game3"){
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game.three");
		}
		else if(name == "Settings"){
			// Refreshes the highlight from the saved choice before showing the settings panel.
			SteerControlsSet (PlayerPrefs.GetInt("Steer"));
			activatingPanels(1);
		}
		else if(name == "Exit"){
			random_icons.StartUpdateIcon ();
			activatingPanels(2);                         
		}
		else if(name == "Yes"){
			Application.Quit ();
		}
		else if(name == "No"){
			random_icons.StopUpdateIcon ();
			activatingPanels(0);
		}
		else if(name == "Cross"){
			activatingPanels(0);
		}
		else if(name == "Tilt"){
			// The steering values are 0 for steering, 1 for buttons and 2 for tilt, and each one
			// is an index into steeringControls.
			SteerControlsSet (2);
		}
		else if(name == "Steering"){
			SteerControlsSet (0);
		}
		else if(name == "Buttons"){
			SteerControlsSet (1);
		}
		else if(name =="Sounds"){
			// SoundSystem 1 means effects are muted; each press flips the saved flag and the mute
			// state together.
			if(PlayerPrefs.GetInt("SoundSystem")==0)
			{
				PlayerPrefs.SetInt("SoundSystem",1);
				ad.mute = true;
			}
			else if(PlayerPrefs.GetInt("SoundSystem")==1)
			{
				PlayerPrefs.SetInt("SoundSystem",0);
				ad.mute = false;
			}
			
		}
		else if(name == "Music"){
			if(PlayerPrefs.GetInt("MusicSystem")==0)
			{
				PlayerPrefs.SetInt("MusicSystem",1);
				Camera.main.GetComponent<AudioSource>().mute = true;
			}
			else if(PlayerPrefs.GetInt("MusicSystem")==1)
			{
				PlayerPrefs.SetInt("MusicSystem",0);
				Camera.main.GetComponent<AudioSource>().mute = false;
			}
		}

	}

	/// <summary>
	/// Saves the choice, then gives the matching control its pressed sprite and every other control
	/// its Button's disabled sprite; e.g. val 2 highlights steeringControls[2].
	/// </summary>
	public void SteerControlsSet(int val){

		PlayerPrefs.SetInt ("Steer", val);

		for (int i = 0; i < steeringControls.Length; i++) {	
			if(i ==  PlayerPrefs.GetInt("Steer")){
				steeringControls [i].GetComponent<Image>().sprite= pressedSprites[i];
			}
			else{
				steeringControls [i].GetComponent<Image>().sprite = steeringControls [i].GetComponent<Button> ().spriteState.disabledSprite;
			}
		}
	}
}
