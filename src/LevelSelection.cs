/*
 * Drives the level selection carousel, where the level images surround a centre slot at index 2
 * showing the current level, and saved progress in PlayerPrefs decides which levels are locked.
 * Next and Previous move currentIndex with wrap-around, refresh the label, stars, best time and
 * unlock button, and then recompute inner as the leftmost shown level before repainting the
 * images. Meanwhile the sibling reorder and animator values slide the images and block the arrows
 * for one second. Select loads the loading scene only for unlocked levels and passes the choice
 * through the static selected_level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	
	public GameObject UnlockLevelBtn;
	public GameObject LevelIndex;
	public Animator[] anim;
	public GameObject Levels;
	/// <summary>
	/// Static, so the chosen level outlives the scene load that Select starts.
	/// </summary>
	public static int selected_level;
	public int index;
	public int levelPlayed;
	public GameObject LockedPanel;
	public Sprite[] pressedSprites;
	public GameObject[] levelImages;
	public int[] indexing;
	public int inner;
	public int currentIndex;
	public AudioSource ad;
	public AudioClip ac;
	public Sprite[] levelSprites;
	public Sprite[] levelLocks;
	public Button[] leftright;
	public GameObject[] stars;
	public Text TimeText;
	public Text CurrentText;
	public static bool isGameOvers;
	void Start() {
		isGameOvers = false;
		SoundVolumeSetting ();
		// PlayerPrefs.GetInt returns 0 for an unset key, so until a slider has been moved the flag
		// is 0 and the source falls back to half volume.
		if(PlayerPrefs.GetInt("StartMusicVolume")==0)
		{
			Camera.main.GetComponent<AudioSource> ().volume = 0.5f;
		}
		if(PlayerPrefs.GetInt("StartSoundVolume")==0)
		{
			ad.volume = 0.5f;
		}
		// Saved progress is the highest unlocked level index, and the carousel opens on it.
		inner = PlayerPrefs.GetInt ("Level");
		currentIndex = inner;
		Starting ();
		GetBestTimeAndStars ();
		CurrentTextShow (currentIndex);
	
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
	void CurrentTextShow(int val)
	{
		// Indices are zero-based while the label is one-based, e.g. index 0 shows "Level 1".
		val++;
		string levelText = "Level "+val.ToString();
		CurrentText.text = levelText;
	}
	//------------------------------------------------------------Unlock Button Showing or hiding--------------------
	void ShowUnlockBtn(int val)
	{
		// The next level to unlock is one past saved progress; with progress 9 or more,
		// unlockLevel is at least 10 and the button is left as it is.
		int unlockLevel = PlayerPrefs.GetInt ("Level") + 1;
		if(unlockLevel <10)
		{
			if(val == unlockLevel)
			{
				// Uses the same one-second delay that schedules StopAnimation after a slide.
				Invoke ("showLockVid",1);
			}
			else
			{
				UnlockLevelBtn.SetActive (false);
			}
		}
	}
	void showLockVid()
	{
		UnlockLevelBtn.SetActive (true);
	}
	public void Starting() {
		// Saved progress of 10 or 11 is folded back to 0 or 1, keeping it a valid index into the
		// ten-level ring.
		if (currentIndex == 10) {
			currentIndex = 0;
		}
		if (currentIndex == 11) {
			currentIndex = 1;
		}
		// inner is the level in the leftmost image, two before the centre; e.g. currentIndex 0
		// gives -2, wrapped to 8, so the images show 8, 9, 0, 1, 2.
		inner = currentIndex - 2;
		if (inner == -2) {
			inner = 8;
		}
		if (inner == -1) {
			inner = 9;
		}
		for (int i = 0; i < levelImages.Length; i++) {
			if (inner > (levelSprites.Length - 1)) {
				inner = 0;
			}
			// Side images get pressedSprites; only the centre image (i == 2) gets the full sprite
			// and enables the lock overlay on child 0 when its level is past saved progress.
			if (i != 2) {
				levelImages [i].GetComponent<Image> ().sprite = pressedSprites [inner];
			} else {
				if(currentIndex > PlayerPrefs.GetInt("Level"))
				{
					levelImages [i].transform.GetChild (0).gameObject.SetActive (true);
				}
				else
				{
				levelImages [i].transform.GetChild (0).gameObject.SetActive (false);
				}
				levelImages [i].GetComponent<Image> ().sprite = levelSprites [inner];
			}
			inner++;
		}
		Debug.Log (currentIndex);
	}
	public void Right()
	{
		// Disables every arrow button until StopAnimation re-enables them a second later, so a
		// slide cannot start in the middle of another.
		ChangeSiblingsRight ();
		for (int i = 0; i < leftright.Length; i++) {
			leftright [i].interactable = false;
		}
	}
	public void Left()
	{
		ChangeSiblingsLeft ();
		for (int i = 0; i < leftright.Length; i++) {
			leftright [i].interactable = false;
		}
	}
	void GetBestTimeAndStars()
	{
		for (int i = 0; i < stars.Length; i++) {
			stars [i].SetActive (true);
		}
		// All stars are shown first, then the first (Length - saved) are hidden; e.g. 3 stars with
		// 2 saved hides stars[0] and leaves stars[1] and stars[2] visible.
		int bestScoreStars = PlayerPrefs.GetInt ("Star" + currentIndex.ToString ());
		int firsts = stars.Length - bestScoreStars;
		for(int i=0;i<firsts;i++)
		{
			stars [i].SetActive (false);
		}
		// Best time is stored in whole seconds; 135 gives 2 minutes and 15 seconds, shown as
		// 02:15.
		int minutes = Mathf.FloorToInt (PlayerPrefs.GetInt ("Time"+currentIndex)/60f);
		int seconds = PlayerPrefs.GetInt ("Time"+currentIndex)-minutes*60;
		TimeText.text = string.Format ("{0:00}:{1:00}",minutes,seconds);
	}
	/// <summary>
	/// Repaints after Next; by i == 2, inner has advanced to currentIndex, so its lock check on
	/// inner matches the check on currentIndex in the other painters.
	/// </summary>
	void ChangeNextSpriteAfterSomeTime()
	{
		for (int i = 0; i < levelImages.Length; i++) {
			if (inner > 9) {
				inner = 0;
			}
			if (i != 2) {
				levelImages [i].GetComponent<Image> ().sprite = pressedSprites [inner];
			} else {
				if(inner > PlayerPrefs.GetInt("Level"))
				{
					levelImages [i].transform.GetChild (0).gameObject.SetActive (true);
				}
				else
				{
					levelImages [i].transform.GetChild (0).gameObject.SetActive (false);
				}
				levelImages [i].GetComponent<Image> ().sprite = levelSprites [inner];
			}
			inner++;
		}
	}
	void ChangePrevSpriteAfterSomeTime()
	{
		for (int i = 0; i < levelImages.Length; i++) {
			if (inner > (levelSprites.Length - 1)) {
				inner = 0;
			}
			if (i != 2) {
				levelImages [i].GetComponent<Image> ().sprite = pressedSprites [inner];
			} else {
				if(currentIndex > PlayerPrefs.GetInt("Level"))
				{
					levelImages [i].transform.GetChild (0).gameObject.SetActive (true);
				}
				else
				{
					levelImages [i].transform.GetChild (0).gameObject.SetActive (false);
				}
				levelImages [i].GetComponent<Image> ().sprite = levelSprites [inner];
			}
			inner++;
		}
	}

	/// <summary>
	/// Order matters: currentIndex is wrapped before the label, unlock button and stars read it,
	/// and inner is derived from the new value before repainting.
	/// </summary>
	public void Next()
	{		
		Right ();
		ad.PlayOneShot (ac);
		currentIndex++;
		// Stepping past the last sprite wraps back to the first level.
		if(currentIndex >(levelSprites.Length -1))
		{
			currentIndex = 0;
		}
		Debug.Log (currentIndex);
		CurrentTextShow (currentIndex);
		ShowUnlockBtn (currentIndex);
		GetBestTimeAndStars ();
		inner = currentIndex - 2;
		if (inner == -2) {
			inner = 8;
		}

		if (inner == -1) {
			inner = 9;
		}
		ChangeNextSpriteAfterSomeTime ();
	}
	public void Previous(){		
		Left ();
		ad.PlayOneShot (ac);
		currentIndex--;
		// Stepping below zero wraps to the last level.
		if(currentIndex <0)
		{
			currentIndex = (levelSprites.Length-1);
		}
		Debug.Log (currentIndex);
		CurrentTextShow (currentIndex);
		ShowUnlockBtn (currentIndex);
		GetBestTimeAndStars ();
		inner = currentIndex - 2;
		if (inner == -2) {
			inner = 8;
		}

		if (inner == -1) {
			inner = 9;
		}
		ChangePrevSpriteAfterSomeTime ();
	}
	/// <summary>
	/// Clears the slide parameter and re-enables the arrows; each sibling change schedules it one
	/// second later.
	/// </summary>
	void StopAnimation()
	{
		for (int i = 0; i < anim.Length; i++) {
			anim [i].SetInteger ("isAnimate", 0);
		}
		for (int i = 0; i < leftright.Length; i++) {
			leftright [i].interactable = true;
		}
	}
	/// <summary>
	/// Reorders the images under their parent so that levelImages[2] becomes the last sibling and
	/// draws on top; each animator gets the negated integer name of the matching LevelIndex child,
	/// so those child names must parse as ints.
	/// </summary>
	public void ChangeSiblingsRight(){
		levelImages [4].transform.SetSiblingIndex(0);
		levelImages [0].transform.SetSiblingIndex(1);
		levelImages [1].transform.SetSiblingIndex(2);
		levelImages [3].transform.SetSiblingIndex(3);
		levelImages [2].transform.SetSiblingIndex(4);
		for (int i = 0; i < levelImages.Length; i++) {
			anim [i].SetInteger ("isAnimate",-int.Parse(LevelIndex.transform.GetChild(i).name));
		}
		Invoke ("StopAnimation", 1.0f);
	}
	/// <summary>
	/// Same as the right slide, except that levelImages[3] ends on top and the animator values keep
	/// their sign.
	/// </summary>
	public void ChangeSiblingsLeft(){
		levelImages [4].transform.SetSiblingIndex(0);
		levelImages [0].transform.SetSiblingIndex(1);
		levelImages [1].transform.SetSiblingIndex(2);
		levelImages [2].transform.SetSiblingIndex(3);
		levelImages [3].transform.SetSiblingIndex(4);
		for (int i = 0; i < levelImages.Length; i++) {
			anim [i].SetInteger ("isAnimate",int.Parse(LevelIndex.transform.GetChild(i).name));
		}
		Invoke ("StopAnimation", 1.0f);
	}

	public void Select()
	{
		// Only levels up to saved progress are playable; any later level opens LockedPanel
		// instead.
		if(currentIndex <= PlayerPrefs.GetInt("Level"))
		{
			selected_level = currentIndex;
			Application.LoadLevel ("loading");
		}
		else
		{
			LockedPanel.SetActive (true);
		}
		// The click sound plays in both branches.
		ad.PlayOneShot (ac);
	}
	public void Ok()
	{
		LockedPanel.SetActive (false);
		ad.PlayOneShot (ac);
}
	public void Back(){
		ad.PlayOneShot (ac);
		Application.LoadLevel ("mode_selection");
	}
	void Update(){
	}
}
