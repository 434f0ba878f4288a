/*
 * Fills the icon positions with distinct random game icons, reshuffles them every five seconds
 * while enabled, and opens the link that matches each shown icon. icons and links share an index,
 * and link_index records which one each position holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomIconsHandling : MonoBehaviour {

	public int maximum_icons;

	public Image[] icon_positions;

	private Animation[] anim;

	public Sprite[] icons;

	public string[] links;
	
	private int[] link_index;

	private bool update_icon = false;

	private int count;

	private float time = 0 ;

	private bool check= false;


	private void Awake(){
		// anim and link_index are parallel to icon_positions, with one entry per image.
		anim = new Animation[icon_positions.Length];
		link_index = new int[icon_positions.Length];
		for(int i=0;i<anim.Length;i++){
			anim[i] = icon_positions[i].GetComponent<Animation>();
		}
		Debug.Log (icon_positions.Length+"     "+link_index.Length);
	}
	private void Update(){
		if (update_icon) {

			time += Time.deltaTime;
			// UpdateIcons resets time to 0, so refreshes repeat every five seconds.
			if(time>=5){
				UpdateIcons();
			}
			
		}
	}
	public void StartUpdateIcon(){
		update_icon = true;
		UpdateIcons ();
	}
	public void StopUpdateIcon(){
		update_icon = false;
	}

	public  void UpdateIcons(){

		time = 0;

		for (int i = 0; i < icon_positions.Length; i++) {
			link_index[i] = -1;
			icon_positions[i].sprite =null;
			anim[i].Stop();
		}
		link_index [0] = -1;
		for (int i = 0; i < icon_positions.Length; i++) {

			link_index [i]=DuplicationCheck(i);
			icon_positions[i].sprite = icons[link_index[i]];
			anim[i].Play();
			
		}
	}
	/// <summary>
	/// Returns a random index in [0, maximum_icons) that no earlier position already uses; index 0
	/// takes any value.
	/// </summary>
	public int DuplicationCheck(int index){
		bool duplication_check = true;
		int temp = 0;


		if (index == 0) {
			temp = Random.Range (0, maximum_icons);
		}
		
		// A match sets i to -1, which the loop's i-- then turns into -2, so only a full pass with
		// no match leaves i at -1 and ends the retry.
		while (duplication_check && index>0) {
			temp = Random.Range (0, maximum_icons);
			
			//check duplication
			int i = index - 1;
			for (; i >= 0; i--) {
				
				if(temp==link_index[i]){
					i=-1;  
				}	
			}

			if(i == -1){
				duplication_check = false;
			}
		}

		return temp;
	}
	public void GameLinks(string name){
		if(name == "Game1")
		{
			// Opens the link for the icon currently in position 0.
			Application.OpenURL(links[link_index[0]]);
		}
		else if(name == "Game2")
		{
			Application.OpenURL(links[link_index[1]]);
		}
		else if(name == "Game3")
		{
			Application.OpenURL(links[link_index[2]]);

		}
	}
}
