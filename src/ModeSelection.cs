/*
 * Runs the mode selection screen. It restores volumes like the other menus, unlocks the second
 * mode when saved progress equals 9, and keeps the chosen mode in the static mode field before
 * loading the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class ModeSelection : MonoBehaviour {
	public static int mode;
	public Button ModeBtn;
	public GameObject ModeImageLocked;
	public GameObject[] modes;
	public AudioSource ad;
	public AudioClip ac;
	void Start () {
		SoundVolumeSetting ();
		if(PlayerPrefs.GetInt("StartMusicVolume")==0)
		{
			Camera.main.GetComponent<AudioSource> ().volume = 0.5f;
		}
		if(PlayerPrefs.GetInt("StartSoundVolume")==0)
		{
			ad.volume = 0.5f;
		}
		if(PlayerPrefs.GetInt ("Level") == 9)
		{
			// Mode 1 is written to PlayerPrefs, so the unlock stays even if Level changes later.
			PlayerPrefs.SetInt ("Mode",1);
		}
		if(PlayerPrefs.GetInt ("Mode") == 0)
		{

			ModeImageLocked.SetActive (true);
			ModeBtn.interactable = false;
	}
		else
		{
			ModeImageLocked.SetActive (false);
			ModeBtn.interactable = true;
		}
		DefaultMode ();
	}
	void SoundVolumeSetting()
	{
		if(PlayerPrefs.GetInt("StartMusicVolume")==1)
		{
			Camera.main.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat("MusicVolume");
		}
		if(PlayerPrefs.GetInt("StartSoundVolume")==1)
		{
			ad.volume = PlayerPrefs.GetFloat("SoundVolume");
		}
	}

	public void FreeMode()
	{
		ad.PlayOneShot (ac);
		mode = 1;
		// mode doubles as the index into modes, so the highlighted button follows the choice.
		modes [mode].GetComponent<Button> ().Select ();

	}
	public void CareerMode()
	{
		ad.PlayOneShot (ac);
		mode = 0;
		modes [mode].GetComponent<Button> ().Select ();
	}
	public void DefaultMode()
	{
		mode = 0;
		modes [mode].GetComponent<Button> ().Select ();
	}
	public void Select(){
		
		ad.PlayOneShot (ac);
		// Mode 0 goes through level selection, while mode 1 goes straight to loading.
		if(mode==0)
		{
			Application.LoadLevel ("level_selection");
		}
		else if(mode == 1)
		{
			Application.LoadLevel ("loading");
		}
	}
	public void Back(){
		ad.PlayOneShot (ac);
		Application.LoadLevel ("main_menu");
	}
	void Update () {
	
	}
}
